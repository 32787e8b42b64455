/*
 * Builds debug commands and sends them on module 1. Each method opens a message with InitSendBuf
 * for a sub-command id, writes its arguments, then calls DoSend. The writes between those two
 * calls form the message body, so their order and types must stay as they are. Two methods also
 * change local data before sending. GMWebglRecharge skips the socket and posts a JSON recharge
 * request over HTTP instead.
 */
using AOT;
using HotUpdate.Socket;
using LitJson;

namespace HotUpdate.Play
{
    public class DebugRequester : BaseRequester<DebugRequester>
    {
        /// <summary>
        /// Module id shared by these messages; some later methods pass the literal 1 instead, which
        /// is the same value.
        /// </summary>
        private readonly int ModId = 1;

        //获取位置
        public void GetMonsterPos(int guid)
        {
            // The leading int picks the target: 1 here followed by a monster guid, 0 in GetHeroPos
            // followed by the encoded hero id, both under sub-command 0.
            ByteBuf buf = InitSendBuf(ModId, 0);
            buf.WriteInt32(1);
            buf.WriteInt32(guid);
            DoSend();
        }

        //获取位置
        public void GetHeroPos(HeroId hero)
        {
            ByteBuf buf = InitSendBuf(ModId, 0);
            buf.WriteInt32(0);
            // The hero id writes itself into the buffer in its own layout.
            hero.Encode(buf);
            DoSend();
        }

        public void GetSelfPos()
        {
            // Asks for the local player's own hero.
            GetHeroPos(GlobalModule.SelfData.HeroId);
        }

        //给奖励
        public void GivePrize(int operatorId)
        {
            var buf = InitSendBuf(ModId, 1);
            buf.WriteInt32(operatorId);
            DoSend();
        }

        //添加物品
        public void GiveItem(int id, int count, int bound = -1)
        {
            // The arguments travel as one text string, and the bind field is added only when bound
            // is not -1, e.g. GiveItem(100, 5) sends id=100_数量=5 and GiveItem(100, 5, 1) sends
            // id=100_数量=5_绑定=1.
            var buf = InitSendBuf(ModId, 2);
            string str;
            if (bound != -1)
                str = string.Format("id={0}_数量={1}_绑定={2}", id, count, bound);
            else
                str = string.Format("id={0}_数量={1}", id, count);

            buf.WriteString(str);
            DoSend();
        }

        public void GiveValues(int typ, long count)
        {
            ByteBuf buf = InitSendBuf(ModId, 3);
            buf.WriteInt32(typ);
            // The amount is written as a 64-bit value, unlike most arguments here.
            buf.WriteInt64(count);
            DoSend();
        }

        //加经验
        public void HreoLevelUp(int exp)
        {
            var buf = InitSendBuf(ModId, 4);
            buf.WriteInt32(exp);
            DoSend();
        }

        //加BUFF
        public void AddBuff(int buffId)
        {
            var buf = InitSendBuf(ModId, 5);
            buf.WriteInt32(buffId);
            DoSend();
        }

        //清空背包
        public void ClearBag()
        {
            // No body: the sub-command id alone makes up the request.
            var buf = InitSendBuf(ModId, 13);
            DoSend();
        }

        //飞升
        public void FlyUp()
        {
            var buf = InitSendBuf(ModId, 16);
            DoSend();
        }
        public void DungeonTimesReset(int mType)
        {
        }

        //飞地图
        public void Teleport(int mapId, int x = -1, int y = -1)
        {
            ByteBuf buf = InitSendBuf(ModId, 6);
            buf.WriteInt32(mapId);
            // x and y are written only when both differ from -1, so the body is either the map id
            // alone or the map id plus a position; passing just one coordinate sends neither.
            if (x != -1 && y != -1)
            {
                buf.WriteInt32(x);
                buf.WriteInt32(y);
            }

            DoSend();
        }

        //自杀
        public void Kill()
        {
            var buf = InitSendBuf(ModId, 7);
            DoSend();
        }

        //加邮件
        public void GiveMail(int id)
        {
            var buf = InitSendBuf(ModId, 8);
            buf.WriteInt32(id);
            DoSend();
        }

        //召唤怪物
        public void AddMonster(int id)
        {
            var buf = InitSendBuf(ModId, 9);
            buf.WriteInt32(id);
            DoSend();
        }

        //开始答题
        public void AnswerStart()
        {
            var buf = InitSendBuf(ModId, 12);
            DoSend();
        }

        //加任务
        public void GiveTask(int id)
        {
            var buf = InitSendBuf(ModId, 14);
            buf.WriteInt32(id);
            DoSend();
        }

        //任务完成
        public void CompleteTask(int id)
        {
            var buf = InitSendBuf(ModId, 15);
            buf.WriteInt32(id);
            DoSend();
        }

        public void DebugSaveHeroData()
        {
            var buf = InitSendBuf(ModId, 17);
            DoSend();
        }
        //清除所有竞技场数据
        public void DebugArenaClear()
        {
            var buf = InitSendBuf(ModId, 18);
            DoSend();
        }

        //增加属性
        public void DebugAttrsAdd(int level, int use)
        {
            var buf = InitSendBuf(ModId, 19);
            buf.WriteInt32(level);
            // use is sent as a bool, true for any value above 0.
            buf.WriteBool(use > 0);
            DoSend();
        }

        public void AddPetAngry()
        {
        }

        public void ActiveCardMonth(int id)
        {

            var buf = InitSendBuf(ModId, 23);
            buf.WriteInt32(id);
            DoSend();

        }
        //犒赏购买
        public void BuyBattlepass(int type)
        {
            var buf = InitSendBuf(ModId, 26);
            buf.WriteInt32(type);
            DoSend();

        }

        public void AddBattlepassExp(int type)
        {
            var buf = InitSendBuf(ModId, 27);
            buf.WriteInt32(type);
            DoSend();

        }
        public void AddAchievementScore(int score)
        {
        }

        public void SetArena3v3SectionId(int id)
        {
            var buf = InitSendBuf(ModId, 28);
            buf.WriteInt32(id);
            DoSend();

        }

        public void SetLevel(int level)
        {
            var buf = InitSendBuf(ModId, 29);
            buf.WriteInt32(level);
            DoSend();
        }

        public void SetVipLevel(int level)
        {
            var buf = InitSendBuf(ModId, 39);
            buf.WriteInt32(level);
            DoSend();
        }

        public void AddAngry(int angry)
        {
            var buf = InitSendBuf(ModId, 30);
            buf.WriteInt32(angry);
            DoSend();

        }

        public void AddAllPet(int type)
        {
            var buf = InitSendBuf(ModId, 32);
            buf.WriteInt32(type);
            DoSend();

        }

        public void BuySale(int id, int subId)
        {
            var buf = InitSendBuf(ModId, 33);
            buf.WriteInt32(id);
            buf.WriteInt32(subId);
            DoSend();
        }

        public void Pay(int money)
        {
            var buf = InitSendBuf(ModId, 24);
            buf.WriteInt32(money);
            // A fixed string "0" follows the amount in the body.
            buf.WriteString("0");
            DoSend();
        }

        public void AddTalentPoint(int point)
        {
            var buf = InitSendBuf(ModId, 34);
            buf.WriteInt32(point);
            // The local talent point count is raised by the same amount before sending, so local
            // data shows the change before any reply arrives.
            ManagedSingleton<TalentData>.Ins.SetTalentPoint(ManagedSingleton<TalentData>.Ins.TalentPoint + point);
            DoSend();
        }

        public void AddSkillPoint(int point)
        {
            var buf = InitSendBuf(ModId, 35);
            buf.WriteInt32(point);
            // Every race in RaceDB gets its skill point count set to point, which replaces the
            // current value rather than adding to it as AddTalentPoint does.
            foreach (var item in DB.GetAll<RaceDB>())
            {
                ManagedSingleton<SkillData>.Ins.SetSkillPoint(item.Key, point);
            }

            DoSend();
        }

        public void OnMainDungeonSkip(int layer, int wave)
        {
            var buf = InitSendBuf(ModId, 36);
            buf.WriteInt32(layer);
            buf.WriteInt32(wave);
            DoSend();
        }

        public void BuyLiveness(int type)
        {
            var buf = InitSendBuf(ModId, 26);
            buf.WriteInt32(type);
            DoSend();
        }

        public void AddPermitProgress(int type, int count)
        {
            var buf = InitSendBuf(ModId, 38);
            buf.WriteInt32(type);
            buf.WriteInt32(count);
            DoSend();
        }

        public void ShopRMBBuy(int id, int itemId = 0)
        {
            var buf = InitSendBuf(ModId, 40);
            buf.WriteInt32(id);
            // itemId is always written, 0 when not given, so the body has a fixed length.
            buf.WriteInt32(itemId);
            DoSend();
        }

        /// <summary>
        /// 外部直接使用：
        /// 副本层数
        /// </summary>
        /// <param name="layer"></param>
        public void SkipDungeonLayer(int dungeonType, int layer)
        {
            // Same module as ModId, written as a literal.
            var buf = InitSendBuf(1, 42);
            buf.WriteInt32(dungeonType);
            buf.WriteInt32(layer);
            DoSend();
        }
        /// <summary>
        /// GM充值指令
        /// 后台接口：POST
        /// 接口"sys/recharge",
        /// Body中发送JSON内容:
        /// pf: 平台
        ///sid: 服务器
        ///qid: 渠道
        ///uid: UserID
        ///orderId: 随机数
        ///gameOrderId: g加随机数
        ///rmb: RMB
        ///actualRmb 实际充值rmb
        ///rechargeType: 充值类型
        ///buyType:购买类型(1 礼包 2 月卡 3 直销礼包)
        ///buyId:购买ID(需要策划配表提供数据) ShopConfigDB. rmbProductID
        ///subQd :子渠道 可以不填
        ///itemId :购买7日礼包第XX天
        /// </summary>
        public void GMWebglRecharge(int rmb = 1, int buyType = 1, int buyId = 1,int itemId=0)
        {
            // Random order number drawn as a float between 1 and 1e15 and cast to long; it fills
            // both orderId and the g-prefixed gameOrderId.
            long orderId = (long)UnityEngine.Random.Range(1f, 1e15f);
            // Fields follow the JSON layout in the summary, plus heroId; actualRmb copies rmb,
            // rechargeType is fixed at 0, and qid and subQd are sent empty.
            var data = new JsonData()
            {
                ["pf"] = AppData.pid,
                ["sid"] = ServerData.ServerInfo.id,
                ["qid"] = "",
                ["uid"] = UserData.userId,
                ["heroId"] = GlobalModule.SelfData.HeroId.Id,
                ["orderId"] = orderId,
                ["gameOrderId"] = string.Format("g{0}", orderId),
                ["rmb"] = rmb,
                ["actualRmb"] = rmb,
                ["rechargeType"] = 0,
                ["buyType"] = buyType,
                ["buyId"] = buyId,
                ["subQd"] = "",
                ["itemId"] = itemId

            };
            // Posted through HttpRequester to a fixed local endpoint; no reply is read here.
            HttpRequester.RequestPostCoroutine("https://127.0.0.1:9600/sys/recharge", data.ToJson());

        }
        public void OpenSystem()
        {
            var buf = InitSendBuf(1, 43);
            DoSend();
        }

        public void CopyPlayerData(string userID)
        {
            var buf = InitSendBuf(1, 44);
            // The user id goes as a string, not an int.
            buf.WriteString(userID);
            DoSend();
        }

        public void BuyStorage(int id, int subid)
        {
            var buf = InitSendBuf(1, 45);
            buf.WriteInt32(id);
            buf.WriteInt32(subid);
            DoSend();
        }

        public void BugAssist(int timeId, int subId)
        {
            // Both ids are written as ints in the order given.
            var buf = InitSendBuf(1, 46);
            buf.WriteInt32(timeId);
            buf.WriteInt32(subId);
            DoSend();
        }

        public void SavageLandTaskGive(int taskId)
        {
            var buf = InitSendBuf(1, 47);
            buf.WriteInt32(taskId);
            DoSend();
        }

        public void SavageLandPostOpen(int secenId,int idx)
        {
            var buf = InitSendBuf(1, 48);
            buf.WriteInt32(secenId);
            buf.WriteInt32(idx);
            DoSend();
        }

        public void HighArenaAddStar()
        {
            var buf = InitSendBuf(1, 50);
            DoSend();
        }
    }
}
