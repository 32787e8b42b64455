/*
 * Runs the full-screen conquest view. OnShow only sends a data request. The Conquer_* events
 * subscribed in OnRegister then fill the view, either one part at a time (member list, boss panel,
 * energy) or all of it through Refresh. ResetListData fills the recycled member list and works out
 * its capacity from the player's main dungeon progress. SetBossData shows or hides the boss panel
 * and calls SetIcon before SetCostIcon, so the prize item ids are parsed before rewards are
 * matched against them. OnHide clears the member list, listIndex and costId, so each showing
 * starts empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Its widgets come from the ConquerMainComponent that OnInited builds, so no view method can
    /// run before OnInited.
    /// </summary>
    public class ConquerMainWindow : DoWindow
    {
        private ConquerMainComponent   component;
        /// <summary>
        /// Item id that OnRefreshNum and OnCostTip react to. OnHide resets it to 0, and at 0 the
        /// cost tip does nothing.
        /// </summary>
        private int                                 costId;
        /// <summary>
        /// Recycled list of members; each cell's logic is a ConquerMainItem holding this window.
        /// </summary>
        private LoopScrollCellList    rolePack;//人员列表
        private LoopScrollCellList    activityGroup;//活动按钮列表
        /// <summary>
        /// Emptied in OnHide together with the member list.
        /// </summary>
        private Dictionary<int, GuardianInfo>       listIndex;
        /// <summary>
        /// Item ids that SetIcon parses from the second '='-separated field of PrizeID[0] and
        /// PrizeID[1]. SetCostIcon matches boss rewards against them.
        /// </summary>
        private int                                 prizeId1;
        private int                                 prizeId2;

        public ConquerMainWindow()
        {
            // The prefab is requested at construction, before OnInited builds the component from
            // its Transform.
            LoadViewPrefab("Conquer/ConquerMain.prefab");
        }
        
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The window's root rect is registered as the main area.
            areas.Add(AreaType.MainArea,RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
        }
        
        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen            = true;
            // Every later widget lookup goes through this component, so it must be built before
            // the list and button wiring below.
            component               = new ConquerMainComponent(Transform);
            listIndex               = new Dictionary<int, GuardianInfo>();
            rolePack                = component.memberGroup.GetComponent<LoopScrollCellList>();
            activityGroup           = component.btnGroup.GetComponent<LoopScrollCellList>();
            // These factories run per recycled cell, and each cell's logic object keeps a
            // back-reference to this window.
            rolePack.SetItemLogicDelegate(() => new ConquerMainItem(this));
            activityGroup.SetItemLogicDelegate(() => new BtnGroupItem(this));
            component.right.transform.GetComponent<S3Button>().OnClickEvent = OnLiberateSelf;
            component.quiBtn.OnClickEvent   = OnClickClose;
            component.help_Btn.OnClickEvent = OnTipTxt;
            component.righticon.OnClickEvent = OnTip2Txt;
            component.cost_bg_img.GetComponent<S3Button>().OnClickEvent=OnCostTip;
            component.toBtn.OnClickEvent = OnToBtn;
            component.addCount.OnClickEvent = OnBuyEnergy;
            component.cost_icon_img.GetComponent<S3Button>().OnClickEvent = OnTips;
            component.sHeadBg.OnClickEvent = OnBossTip;
         
        }
        
        public override bool Destroy()
        {
            if (base.Destroy())
            {
               
                return true;
            }
            return false;
        }

        protected override void OnShow()
        {
            base.OnShow();
            
            // Nothing is drawn here. The view is filled by the handlers registered in OnRegister;
            // for example, Conquer_Get_AllData runs Refresh.
            BaseRequester<ConquerRequester>.Ins.GetInfo();


        }

        public void Refresh()
        {
            // SetEnergy runs last, so cost_count ends up showing energy even if another step wrote
            // to it. SetBossData calls SetIcon itself, so this order does not affect the prize
            // ids.
            ResetListData();
            ResetBtn();
            SetMySelf();
            SetBossData();
            SetEnergy();
        }
        
        protected override void DoClose()
        {
            base.DoClose();
        }
        
        protected override void OnHide()
        {
            base.OnHide();
            // Clears the member list on hide, so a later show starts empty until data events
            // refill it.
            rolePack.Clear(true);
            listIndex.Clear();
            costId = 0;
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            // Each WatchEvent here has a matching RemoveEvent with the same handler in
            // OnUnRegister. Keep the pairs in sync when adding or removing events.
            Ins.Event.WatchEvent(EventId.MainBot_Change,OnViewChange);
            Ins.Event.WatchEvent(EventId.View_BagItemChange,OnRefreshNum);
            // Several events share one handler. The parameterless ones (ResetListData,
            // SetBossData, SetEnergy, Refresh, OnRefresh) are registered next to object-taking
            // ones like OnViewChange.
            Ins.Event.WatchEvent(EventId.Conquer_Liberate,ResetListData);
            Ins.Event.WatchEvent(EventId.Conquer_Get_Prize,OnRefresh);
            Ins.Event.WatchEvent(EventId.Conquer_Get_Doormat,ResetListData);
            Ins.Event.WatchEvent(EventId.Conquer_Get_Boss,SetBossData);
            Ins.Event.WatchEvent(EventId.Conquer_Get_AllData,Refresh);
            Ins.Event.WatchEvent(EventId.Conquer_Boss_Null,SetBossData);
            Ins.Event.WatchEvent(EventId.Conquer_Buy_Energy,SetEnergy);
            Ins.Event.WatchEvent(EventId.Conquer_Enter_Fuben,SetEnergy);
            Ins.Event.WatchEvent(EventId.Conquer_Boss_Prize,SetBossData);
            
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Ins.Event.RemoveEvent(EventId.MainBot_Change,OnViewChange);
            Ins.Event.RemoveEvent(EventId.View_BagItemChange,OnRefreshNum);
            Ins.Event.RemoveEvent(EventId.Conquer_Liberate,ResetListData);
            Ins.Event.RemoveEvent(EventId.Conquer_Get_Prize,OnRefresh);
            Ins.Event.RemoveEvent(EventId.Conquer_Get_Doormat,ResetListData);
            Ins.Event.RemoveEvent(EventId.Conquer_Get_Boss,SetBossData);
            Ins.Event.RemoveEvent(EventId.Conquer_Get_AllData,Refresh);
            Ins.Event.RemoveEvent(EventId.Conquer_Boss_Null,SetBossData);
            Ins.Event.RemoveEvent(EventId.Conquer_Buy_Energy,SetEnergy);
            Ins.Event.RemoveEvent(EventId.Conquer_Enter_Fuben,SetEnergy);
            Ins.Event.RemoveEvent(EventId.Conquer_Boss_Prize,SetBossData);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }
        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }
       
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Lang.Ins.Get("征服");
            component.AllTextRightT.text=Lang.Ins.Get("反抗");
            // prizePer from the conquest table fills the {0} slot of the percentage text.
            component.impeachTxt.text=string.Format(Lang.Ins.Get("征服他人，可获得对方{0}%的挂机收益"),ManagedSingleton<ConquerData>.Ins.db.prizePer);
            component.btn_Txt.text=Lang.Ins.Get("前往获取属臣");
            component.countName.text=Lang.Ins.Get("属臣数量:");
        }

        #region 公共
        
        /// <summary>
        /// 重设屠场数据
        /// </summary>
        private void ResetListData()
        {
            List<ConquerInfo> list= ManagedSingleton<ConquerData>.Ins.GetDoorMatData();
            // The hint is shown only when the member list is empty.
            GameObjectUtil.SetActive(component.impeachTips.gameObject,list.Count<=0);
            // courtierCounts holds "_"-separated entries, each split on '=' into layer, wave and
            // count.
            string[] strs = ManagedSingleton<ConquerData>.Ins.db.courtierCounts.Split("_");
            List<int[]> cot= new List<int[]>();
            for (int i = 0; i < strs.Length; i++)
            {
                int[] array = strs[i].ToIntArr('=');
                cot.Add(array);
            }
            int iscount=0;
            // Scans from the last entry backwards and stops at the first match. Example:
            // "10=5=2_20=3=4" with MaxLayer 20 and MaxWave 1 fails entry 1 (same layer, wave 1 <
            // 3) and matches entry 0 (20 > 10), giving 2. If nothing matches, the capacity stays
            // 0.
            for (int i = cot.Count-1; i >=0 ; i--)
            {
                // A layer past the threshold qualifies whatever the wave. An equal layer also
                // needs MaxWave at least the threshold wave.
                if (ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer>cot[i][0])
                {
                    iscount=cot[i][2];
                    break;
                }
                else
                {
                    if (ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer == cot[i][0])
                    {
                        if(ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxWave>=cot[i][1])
                        {
                            iscount = cot[i][2];
                            break;
                        }
                    }
                }
            }
            // Shown as "current/capacity", e.g. "3/2" is possible because the list size is not
            // capped by the capacity.
            component.count.text= string.Format("{0}/{1}", list.Count, iscount);
            rolePack.SetDataList(list);
            
        }

        /// <summary>
        /// 重设按钮数据
        /// </summary>
        private void ResetBtn()
        {
            activityGroup.SetDataList(ManagedSingleton<ConquerData>.Ins.GetBtnList());
        }
        
        private void OnViewChange(object data)
        {
            // data is unboxed as an int view id. Any id other than 102 closes this window.
            int pView = (int)data;
            if (pView!=102)
            {
                Close();
            }
        }

        /// <summary>
        /// 当前货币量改变
        /// </summary>
        private void OnRefreshNum(object data)
        {
            // data must be a List<int> of changed item ids. The text updates only when costId is
            // among them.
            if((data as List<int>).Contains(costId))
            {
                component.cost_count.text =ManagedSingleton<BagData>.Ins.GetBagItemCountToLong(costId).ToString();
                // Forces the layout to rebuild now, so the background fits the new text width in
                // the same frame.
                LayoutRebuilder.ForceRebuildLayoutImmediate(component.cost_bg_img.GetComponent<RectTransform>());
            }
        }

        public void SetCostNum(long num)
        {
            component.cost_count.text=num.ToString();
            // Loads the same item-23 icon that SetEnergy uses, then rebuilds the layout for the
            // new number.
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(23).icon, component.cost_icon_img.transform.GetComponent<Image>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.cost_bg_img.GetComponent<RectTransform>());
        }

        //设置自己的展示
        private void SetMySelf()
        {
            component.name.text = GlobalModule.SelfData.Name;
            SetMYPower();
            // The head icon and frame come from the player's own headId and frameId.
            LoadTex2d(UIConfigure.GetHeadIcon(GlobalModule.SelfData.headId),component.headIcon);
            UIConfigure.SetHeadFrameIcon(GlobalModule.SelfData.frameId, this, component.kuang);
            int wearId = ManagedSingleton<RoleTitleData>.Ins.GetWearId();
            // A wear id of 0 means no title is worn, so the title icon is hidden. Otherwise the
            // TitleDB row supplies the icon, the localized name and the outline colour parsed from
            // hex.
            if (wearId!=0)
            {
                GameObjectUtil.SetActive(component.titleIcon,true);
                TitleDB titleDB=DB.Get<TitleDB>(wearId);
                LoadTex2d(UIAssetDefine.AtLoadTitle+titleDB.icon,component.titleIcon);
                component.title_Txt.text= Lang.Ins.DBGet(titleDB.colorname);
                component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(titleDB.OutLineColor.HexToColor());
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon,false);
            }
        }
         /// <summary>
        /// 主角战力
        /// </summary>
        private void SetMYPower()
        {
            component.hotNum.text = ManagedSingleton<ActorData>.Ins.GetMaxPower().ToString(2, false);
        }
        /// <summary>
        /// 设置体力
        /// </summary>
        private void SetEnergy()
        {
            // Shows ConquerData.Energy next to the item-23 icon. Called on refresh, energy
            // purchase and dungeon entry.
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(23).icon, component.cost_icon_img.transform.GetComponent<Image>());
            component.cost_count.text=ManagedSingleton<ConquerData>.Ins.Energy.ToString();
        }
        //设置boos数据
        private void SetBossData()
        {
            SetIcon();
            component.suzerain_name.text = Lang.Ins.Get("宗主").GetVertical();
            component.hastoValue_Txt.text=Lang.Ins.Get("已上缴");
            ConquerInfo info=ManagedSingleton<ConquerData>.Ins.GetBoss();
            // With no boss, the reward panels are hidden and the empty message is shown. The early
            // return skips SetCostIcon, so the reward counts keep their last text.
            if(info==null)
            {
                GameObjectUtil.SetActive(component.all.gameObject,false);
                GameObjectUtil.SetActive(component.allText.gameObject,false);
                GameObjectUtil.SetActive(component.none.gameObject,true);
                component.none.text = Lang.Ins.Get("当前没有宗主，无需上缴资源");
                return;
            }
            GameObjectUtil.SetActive(component.all.gameObject,true);
            GameObjectUtil.SetActive(component.allText.gameObject,true);
            GameObjectUtil.SetActive(component.none.gameObject,false);
            component.sName.text= info.name;
            component.scost_count.text=info.hot.ToString( 2, false);
            // online == 0 is shown as online. Any other value is treated as a millisecond
            // timestamp and compared with server time.
            if(info.online==0)
            {
                component.online.text="<color=#37b918>"+Lang.Ins.Get("在线")+"</color>";
            }
            else
            {
                long nowTime=Singleton<ServerTime>.Ins.Time;
                // Example: a gap of 9,000,000 ms is 9000 s, i.e. 2 h 30 min. Days is 0 and Hours
                // is 2, so the "hours ago" text shows 2. A 20-day gap shows 20/7 = 2 weeks, while
                // exactly 7 days still uses the days branch.
                TimeSpan ts3 = TimeSpan.FromSeconds((int)((nowTime-info.online)/1000));
                if(ts3.Days>7)
                {
                    component.online.text="<color=#84817f>"+string.Format(Lang.Ins.Get("{0}周前"),ts3.Days/7)+"</color>";
                }
                else if(ts3.Days >=1)
                {
                    component.online.text= "<color=#84817f>" +string.Format(Lang.Ins.Get("{0}天前"),ts3.Days)+"</color>";
                }
                else if(ts3.Hours >=1)
                {
                     component.online.text= "<color=#84817f>" +   string.Format(Lang.Ins.Get("{0}小时前"),ts3.Hours)+"</color>";
                }
                else if(ts3.Minutes>=1)
                {
                    component.online.text ="<color=#84817f>"+string.Format(Lang.Ins.Get("{0}分钟前"),ts3.Minutes)+"</color>";
                }
                else 
                {
                    component.online.text="<color=#84817f>"+  Lang.Ins.Get("刚刚")+"</color>";
                }
            }
            LoadTex2d(UIConfigure.GetHeadIcon(info.headId),component.sHeadIcon);
            UIConfigure.SetHeadFrameIcon(info.FramId, this, component.sKuang);
            // Same title handling as SetMySelf, here for the boss's WearId.
            if(info.WearId!= 0)
            {
                GameObjectUtil.SetActive(component.sTitleIcon,true);
                TitleDB titleDB=DB.Get<TitleDB>(info.WearId);
                LoadTex2d(UIAssetDefine.AtLoadTitle+titleDB.icon,component.sTitleIcon);
                component.sTitle_Txt.text= Lang.Ins.DBGet(titleDB.colorname);
                component.sTitle_Txt.GetComponent<TextOutline>().ModifyOutlineColor(titleDB.OutLineColor.HexToColor());
            }
            else
            {
                
                GameObjectUtil.SetActive(component.sTitleIcon,false);
            }
            SetCostIcon();
        }

        /// <summary>
        /// Both counts are reset to "0", then each hisPrize reward whose id equals the item id of
        /// prizeId1 or prizeId2 writes its number. The method relies on SetIcon having set those
        /// ids.
        /// </summary>
        public void SetCostIcon()
        {
            ConquerInfo info=ManagedSingleton<ConquerData>.Ins.GetBoss();
            component.scost_count1.text="0";
            component.scost_count2.text="0";
            if (info!=null&&info.hisPrize!=null)
            {
                foreach (var reward in info.hisPrize)
                {
                    // Because of the else-if, a reward matching both slots only fills the first.
                    if (ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeId1).id==reward.Id)
                    {
                        component.scost_count1.text =reward.GetNumStr();
                    }
                    else if(ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeId2).id==reward.Id)
                    {
                        component.scost_count2.text =reward.GetNumStr();
                        
                    }
                }
            }
        }
        public void SetIcon()
        {
            // The second prize slot is hidden by default and appears only when PrizeID has a
            // second, non-empty entry.
            GameObjectUtil.SetActive(component.getcost2,false);
            GameObjectUtil.SetActive(component.scost_count2,false);
            if (ManagedSingleton<ConquerData>.Ins.db.PrizeID.Length>1&& ManagedSingleton<ConquerData>.Ins.db.PrizeID[1]!="")
            {
                GameObjectUtil.SetActive(component.scost_count2,true);
                GameObjectUtil.SetActive(component.getcost2,true);
                int[] prid = ManagedSingleton<ConquerData>.Ins.db.PrizeID[1].ToIntArr('=');
                prizeId2 = prid[1];
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(prid[1]).icon, component.gHotIcon2);
                
            }
            // PrizeID[0] is read without a length check, so the table must supply at least one
            // entry.
            int[] cost = ManagedSingleton<ConquerData>.Ins.db.PrizeID[0].ToIntArr('=');
            prizeId1 = cost[1];
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(cost[1]).icon, component.gHotIcon1);
        }
        #endregion
        
        #region 点击事件
        

        private void OnClickClose()
        { 
            Close();
        }

        private void OnTipTxt()
        {
            TipsUtils.OpenCommonRulePop(75);
        }
        private void OnTip2Txt()
        {
            TipsUtils.OpenCommonRulePop(76);
        }

        private void OnCostTip()
        {
            // With costId at 0 the click is ignored.
            if(costId!=0)
            {
                TipsUtils.OpenCommonItemPop(costId);
            }
        }
        private void OnToBtn()
        {
            // The fight window is opened only inside the callback that EnterDungeonChestHasTeam
            // invokes.
            ManagedSingleton<TeamData>.Ins.EnterDungeonChestHasTeam(() =>
            {
                Ins.WindowManager.Open<ConquerFight>(UIRootType.PopUI);
            });
           
        }
        private void OnRefresh()
        {
            // Redraws the existing member cells without replacing their data.
            rolePack.RefreshAllItem();
        }
        /// <summary>
        /// 解放自己
        /// </summary>
        private void OnLiberateSelf()
        {
            // While a scene transition is in progress, a tip is shown and the fight is not
            // started.
            if (LeaderUtils.SceneTransiting)
            {
                TipsUtils.OpenLangTips("主线正在切场景中，请重试");
                return;
            }
            ManagedSingleton<TeamData>.Ins.EnterDungeonChestHasTeam(DungeonEnter);
        }
        private void DungeonEnter()
        {
            ConquerInfo info=ManagedSingleton<ConquerData>.Ins.GetBoss();
            // NowStatus is set to 1 before the fight request is sent for the current boss's
            // heroId.
            ManagedSingleton<ConquerData>.Ins.NowStatus=1;
            BaseRequester<ConquerRequester>.Ins.Fight(info.heroId,3,2,info.heroId);
        }
        //购买体力
        private void OnBuyEnergy()
        {
            // At or above maxEnergy, a tip is shown instead of opening the purchase popup.
            if(ManagedSingleton<ConquerData>.Ins.Energy>=ManagedSingleton<ConquerData>.Ins.db.maxEnergy)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("体力已达最大值"));
                return;
            }
            Ins.WindowManager.Open<ConquerBuyPopWindow>(UIRootType.PopUI);
            
        }
        //点击查看体力，污染值获取途径
        private void OnTips()
        {
            TipsUtils.OpenCommonItemPop(23);
        }
        //点击查看宗主信息
        private void OnBossTip()
        {
            ConquerInfo info=ManagedSingleton<ConquerData>.Ins.GetBoss();
            // The listener is registered before the request, so it is in place for the reply. If
            // the reply is not a RankingBaseInfo, the player popup falls back to the boss's
            // ConquerInfo captured above.
            Ins.Event.WatchEvent(EventId.RoleBaseInfo, data =>
            {
                RankingBaseInfo rankingBaseInfo = data as RankingBaseInfo;
                if (rankingBaseInfo !=null)
                {
                    TipsUtils.OpenPalyerPop(rankingBaseInfo);
                }
                else
                {
                    TipsUtils.OpenPalyerPop(info);
                }
            }, 1);
            BaseRequester<MiscRequester>.Ins.GetOtherBriefInfo(info.heroId);
        }



        #endregion
    }
}
