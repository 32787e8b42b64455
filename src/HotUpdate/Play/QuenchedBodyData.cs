/*
 * Keeps per-race pill records for the quenched body system. Initialize builds racePillinfos from
 * every QuenchedBodyDB row, with counts starting at 0, and then registers one HDManager node per
 * race, checked by CheckHD. Server counts arrive through SetInfosData. Caps come from
 * CanEatPillCount, which maps the total star of a race's owned actors to a maximum through the
 * totalStar field. GetPillArr and GetAllPillsArr turn attribute values into BigInt powers of ten.
 * EatAllPill works out affordable amounts and sends them in one request.
 */
using System;
using System.Collections.Generic;
using AOT;
using UnityEngine;
using UnityEngine.Rendering;

namespace HotUpdate.Play
{
    public class QuenchedBodyData: DataSingleton<QuenchedBodyData>
    {
        public override void Initialize()
        {
            base.Initialize();
            // Must run before RegisterHD, which loops over racePillinfos to create the nodes.
            initinfos();
            RegisterHD();
        }

        public override void Clean()
        {
            base.Clean();
        }

        void RegisterHD()
        {
            // Chains the QUENCHED_BODY node under the node for id 10, and the per-race nodes are
            // then added under QUENCHED_BODY.
            Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID(10L), HDManager.GetHDID((long)SystemId.QUENCHED_BODY));
            
            foreach (var data in racePillinfos)
            {
               // The race is copied into a local, and the check lambda captures that local.
               int current = data.Key;
               var node = Singleton<HDManager>.Ins.AddNode(HDManager.GetHDID((long)SystemId.QUENCHED_BODY),HDManager.GetHDID((long)SystemId.QUENCHED_BODY,data.Key), () => { return CheckHD(current); });
               
               var needId = GetCostIdByRace(current);
               // Each race node is rechecked after a successful eat, after the data arrives, and
               // whenever the bag count of one of that race's cost items changes.
               node.RegisterEvent(EventId.QuenchedBody_EatOk);
               node.RegisterEvent(EventId.QuenchedBody_GetData);
               foreach (var id in needId)
               {
                   node.RegisterEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.BagItemChangeEventKey,id));
               }
               
               
            }
        }

        public bool CheckHD(int race)
        {
            // True as soon as one pill is below its star-based cap and the bag holds at least
            // CostNum of its cost item. The race must be a key in racePillinfos.
            foreach (var pilldata in racePillinfos[race])
            {
                int maxcount = CanEatPillCount(race, pilldata.type);
                if (pilldata.count < maxcount)
                {
                    if (ManagedSingleton<BagData>.Ins.GetBagItemCount(pilldata.CostId) >= pilldata.CostNum)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public List<int> GetCostIdByRace(int race)
        {
            // The ids come back in the race's pill order, parsed again from COST_item. An unknown
            // race gives an empty list.
            List<int> ids =new List<int>();
            if (racePillinfos.ContainsKey(race))
            {
                foreach (var pilldata in racePillinfos[race])
                {
                    var cost = GetDB(race,pilldata.type).COST_item.Split('=');
                    ids.Add(cost[0].ToInt());
                }
            }
            return ids;
        }
        public void initinfos()
        {
            // Cleared first so that running this again does not add duplicate pills.
            racePillinfos.Clear();

            foreach (var data in DB.GetAll<QuenchedBodyDB>())
            {
                var db = data.Value;
                if (!racePillinfos.ContainsKey(db.race))
                {
                    List<RacePill> list = new List<RacePill>();
                    RacePill pill=new RacePill(db.type,0);
                    // COST_item has the form "id=num". For example, "1001=5" gives CostId 1001 and
                    // CostNum 5.
                    var arr = db.COST_item.Split('=');
                    pill.CostId = arr[0].ToInt();
                    pill.CostNum = arr[1].ToInt();
                    list.Add(pill);
                    racePillinfos.Add(db.race,list);
                }
                else
                {
                    RacePill pill=new RacePill(db.type,0);
                    var arr = db.COST_item.Split('=');
                    pill.CostId = arr[0].ToInt();
                    pill.CostNum = arr[1].ToInt();
                    racePillinfos[db.race].Add(pill);
                }
            }
        }

        /// <summary>
        /// Only the count of the matching type changes. An unknown race or type is logged, and
        /// nothing is modified.
        /// </summary>
        public void SetInfosData(int race,int type, int count)
        {
            if (racePillinfos.ContainsKey(race))
            {
                foreach (var info in racePillinfos[race])
                {
                    if (info.type == type)
                    {
                        info.count = count;
                        return;
                    }
                }
                AOT.LogUtil.LogError($"淬体设置数据错误,不存在的丹药类型：{type}");
            }
            else
            {
                AOT.LogUtil.LogError($"淬体设置数据错误,不存在的职业类型：{race}");
            }
        }


        public List<RacePill> GetPillsList(int race)
        {
            if (racePillinfos.ContainsKey(race))
            {
                // Returns the stored list itself, so changing it changes the data here. An unknown
                // race returns null.
                return racePillinfos[race];
            }
            else
            {
                AOT.LogUtil.LogError($"淬体获取职业丹药数据出错,职业：{race}");
                return null;
            }
            
        }

        /// <summary>
        /// 获取对应丹药的已吞噬数量
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public int GetHasEatNumByPill(int race,int type)
        {
            if (racePillinfos.ContainsKey(race))
            {
                foreach (var pill in racePillinfos[race])
                {
                    if (pill.type == type)
                    {
                        return pill.count;
                    }
                }
            }

            // Returns 0 when the race or type is not found.
            return 0;
        }
        /// <summary>
        /// 获取对应数据
        /// </summary>
        /// <param name="race"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public QuenchedBodyDB GetDB(int race,int type)
        {
            // Scans every row on each call and returns null when nothing matches. GetCostIdByRace
            // and CanEatPillCount use the result without a null check.
            foreach (var data in DB.GetAll<QuenchedBodyDB>())
            {
                if (data.Value.race == race && data.Value.type == type)
                {
                    return data.Value;
                }
            }

            return null;
        }

     
        public Dictionary<int,BigInt> GetPillArr(int count, QuenchedBodyDB db)
        {
            Dictionary<int, BigInt> map = new Dictionary<int, BigInt>();
            
            foreach (var att in db.ATTR_AttributeStruct1)
            {
                // 公式 科学计数法：(当前星级*attnum/1000000+4)
                double num = (((att.Value/1000000.0) )* count)+4;

                if (num < 9)
                {
                    map.Add(att.Key, new BigInt((long)(Math.Pow(10,num))));
                    continue;
                }
                
                
                // For exponents of 9 or more, the part above 10^8 is split off. For num = 10.5: up
                // = 10, ru = 0.5, the long is 10^8.5 ≈ 316227766, other = 2 is passed as the
                // second BigInt argument, and 10000 is subtracted.
                double pownum = num;

                int up = (int)num;
                double ru = pownum - up;

                int yu = 8;
                int other = up - yu;
                
                map.Add(att.Key, new BigInt((long)(Math.Pow(10,(ru + yu))), other).Subtract(10000));
                
            }

            return map;
        }

        public Dictionary<int, BigInt> GetAllPillsArr(int race)
        {
            Dictionary<int, long> attListMap = new Dictionary<int, long>();

            Dictionary<int, BigInt> map = new Dictionary<int, BigInt>();
            // The race must be present, because the indexer throws for a missing key.
            foreach (var data in racePillinfos[race])
            {
                var db = GetDB(race,data.type);

                foreach (var att in db.ATTR_AttributeStruct1)
                {
                    if (attListMap.ContainsKey(att.Key))
                    {
                        // Adds count × value per attribute key across all pills. For example,
                        // values of 200000 with counts 3 and 2 sum to 1,000,000, which gives num =
                        // 5 and 10^5. Because count is already folded in here, the formula below
                        // has no count factor.
                        attListMap[att.Key] += data.count * att.Value;
                    }
                    else
                    {
                        attListMap.Add(att.Key,data.count * att.Value);
                    }
                }
            }
            
            
            
            foreach (var att in attListMap)
            {
                // 公式 科学计数法：(当前星级*attnum/1000000+4)
                double num = ((att.Value/1000000.0))+4;

                
                if (num < 9)
                {
                    map.Add(att.Key, new BigInt((long)(Math.Pow(10, num))));
                    continue;
                }
                
                
                double pownum = num;

                int up = (int)num;
                double ru = pownum - up;
                
                int yu = 8;
                int other = up - yu;
                
                map.Add(att.Key, new BigInt((long)(Math.Pow(10,(ru + yu))), other).Subtract(10000));
                
            }

            return map;
        }

        public string GetRaceIcon(int race)
        {
            // The icon file name is built from the race number; race 2 gives icon_ct_wq2.png.
            return $"icon_ct_wq{race}.png";
        }

        public int GetAllStarByRace(int race)
        {
           var ownactors= ManagedSingleton<ActorData>.Ins.GetActorsByRace(race);

           int star = 0;

           foreach (var actor in ownactors)
           {
               // Actors without a proto add nothing to the star total.
               if (actor.proto != null)
               {
                   
                   star +=actor.proto.Star;
               }
           }

           return star;
        }

        /// <summary>
        /// 从小到大
        /// </summary>
        /// <param name="race"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public int CanEatPillCount(int race, int type)
        {
            // A missing DB row makes info null, which throws on the next dereference.
            var info = GetDB(race,type);


            int equecount = GetAllStarByRace(race);

           // totalStar holds "star=count" pairs joined by "_" in ascending order. Scanning from
           // the end returns the count of the highest threshold reached. For "10=1_20=3_40=5", 25
           // stars give 3, and fewer than 10 give 0.
           var countlist= info.totalStar.Split('_');

           var length = countlist.Length;

           for (int i = length-1; i >= 0; i--)
           {
              var temp= countlist[i].Split('=');

              if (equecount >= temp[0].ToInt())
              {
                  return temp[1].ToInt();
              }
           }

           return 0;
        }

        public bool IsMaxByRace(int race )
        {
            // A race without pills counts as maxed.
            if (!racePillinfos.ContainsKey(race))
            {
                return true;
            }
            
            foreach (var pill in racePillinfos[race])
            {
                var maxcount = CanEatPillCount(race, pill.type);

                if (pill.count < maxcount)
                {
                    return false;
                }
            }

            return true;
        }
        public void EatAllPill(int race)
        {
            List<RacePill> lits = new List<RacePill>();

            if (!racePillinfos.ContainsKey(race))
            {
                return;
            }

            var pills = racePillinfos[race];

            // Only pills the player can afford at least once reach this counter, and exactly 3 at
            // the cap triggers the cap tip.
            int burnum = 0; // 已达上限的丹药数量
            foreach (var pill in pills)
            {
               if (ManagedSingleton<BagData>.Ins.GetBagItemCount(pill.CostId)<pill.CostNum)
               {
                   continue;
               }

               var maxcount= CanEatPillCount(race, pill.type);

                if (maxcount == pill.count)
                {
                    burnum++;
                }
                
                var affordable = ManagedSingleton<BagData>.Ins.GetBagItemCount(pill.CostId)/pill.CostNum;
                // Takes the smaller of what is affordable and what the cap still allows. For
                // example, a bag of 17 with CostNum 5 affords 3; with count 4 and cap 6, 3 + 4 >
                // 6, so 6 − 4 = 2 are eaten.
                var num = affordable+pill.count > maxcount ? maxcount- pill.count : affordable;

                if (num == 0)//当前这个丹药无法吞噬
                {
                    continue;
                }

                // In this request, count holds the amount to eat, not the new total.
                RacePill data = new RacePill(pill.type,num);
                
                lits.Add(data);
            }
            
            if (burnum == 3)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("已达吞噬上限，请提升古神星级"));
                return;
            }

            // The materials tip shows when no pill had an amount to eat, after the cap check.
            if (lits.Count<=0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("材料不足，无法吞噬"));
                return;
            }
            
            BaseRequester<QuenchedBodyRequester>.Ins.EatPill(race, lits);
        }
        
             
        /// <summary>
        /// Maps race to its pills in DB row order. initinfos fills it, and SetInfosData updates the
        /// counts.
        /// </summary>
        private Dictionary<int, List<RacePill>> racePillinfos = new Dictionary<int, List<RacePill>>();
    }

 

   
}
