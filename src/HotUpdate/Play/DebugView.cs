/*
 * A debug panel that lists text lines from DebugData, shows the player's position every LateUpdate
 * and runs typed console commands. Each line of the input box is read as space-separated integers.
 * The first selects a command, and most commands pass the rest to DebugRequester, while a few act
 * on the scene, units or UI directly. The open button toggles the command group and can pre-fill a
 * give command from DebugData. The auto button toggles the Escrower debug run. The LateUpdate
 * watch exists only between OnRegister and OnUnRegister.
 */
using AOT;
using System.Collections.Generic;
using HotUpdate.UI;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class DebugView : UIView
    {
        //主界面
        private DebugComponent component;
        //指令输入框
        private InputField cmdInput;
        public DebugView()
        {
            // Only the prefab is requested here; the component and buttons are bound later in
            // OnInited.
            LoadViewPrefab("Debug/Debug.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new DebugComponent(Transform);
            BindBtn();

            // The command group starts hidden until the open button is clicked.
            cmdInput = component.cmd_input.GetComponent<InputField>();
            GameObjectUtil.SetActive(component.cmd_group, false);

            ShowContent();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(Event.EventUnityType.LateUpdate, OnLateUpdate);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(Event.EventUnityType.LateUpdate, OnLateUpdate);
        }

        private void ShowContent()
        {
            string[] texts = DebugData.debugInfo;

            int i = 0;
            foreach (string text in texts)
            {
                // Lines are joined with newlines and no trailing one, and appended to any text
                // already in content.
                if (i < texts.Length - 1)
                {
                    component.content.text += text + "\n";
                }
                else
                {
                    component.content.text += text;
                }
                i++;
            }
        }

        private void SendCMD(string cmd)
        {
            // args[0] is the command id and later entries are its parameters.
            List<int> args = cmd.ToIntList(' ');

            switch (args[0])
            {
                //物品
                case 1:
                    // With exactly id, item and count, -1 is sent as the last argument; a fourth
                    // number replaces it.
                    if (args.Count == 3)
                    {
                        DebugRequester.Ins.GiveItem(args[1], args[2], -1);
                    }
                    else if (args.Count > 3)
                    {
                        DebugRequester.Ins.GiveItem(args[1], args[2], args[3]);
                    }
                    break;
                //货币
                case 2:
                    if (args.Count <= 2)
                        break;
                    // The amount is parsed again from the raw third token with ToLong, so it is
                    // not limited to the int from args.
                    DebugRequester.Ins.GiveValues(args[1], cmd.Split(' ')[2].ToLong());
                    break;
                //设置指定英雄等级
                case 3:
                    if (args.Count <= 1)
                        break;
                    DebugRequester.Ins.HreoLevelUp(args[1]);
                    break;
                //退出副本
                case 5:
                    // Leaving the dungeon happens only after the player confirms the popup.
                    TipsUtils.OpenPopView(Singleton<Lang>.Ins.Get("是否确定要退出副本"), () =>
                    {
                        DungeonRequester.Ins.LeaveDungeon();
                    }, null, "退出副本", "取消", "提示");
                    break;
                //传送
                case 6:
                    // Four or more numbers send three values; two or three numbers send only the
                    // first.
                    if (args.Count >= 4)
                    {
                        DebugRequester.Ins.Teleport(args[1], args[2], args[3]);
                    }
                    else if (args.Count > 1)
                    {
                        DebugRequester.Ins.Teleport(args[1]);
                    }

                    break;
                //杀死自己
                case 7:
                    DebugRequester.Ins.Kill();
                    break;
                //增加buff
                case 9:
                    if (args.Count <= 1)
                        break;
                    DebugRequester.Ins.AddBuff(args[1]);
                    break;
                //增加邮件
                case 10:
                    if (args.Count <= 1)
                        break;
                    DebugRequester.Ins.GiveMail(args[1]);
                    break;
                //添加怪物
                case 11:
                    if (args.Count <= 2)
                        break;
                    // Sends one AddMonster request per count; e.g. a count of 3 sends three
                    // requests.
                    for (int i = 0; i < args[2]; i++)
                    {
                        DebugRequester.Ins.AddMonster(args[1]);
                    }
                    break;
                //增加任务
                case 12:
                    if (args.Count <= 1)
                        break;
                    DebugRequester.Ins.GiveTask(args[1]);
                    break;
                //完成指定任务
                case 13:
                    if (args.Count <= 1)
                        break;
                    DebugRequester.Ins.CompleteTask(args[1]);
                    break;
                //清空背包
                case 14:
                    DebugRequester.Ins.ClearBag();
                    break;
                //重置副本
                case 16:
                    if (args.Count <= 1)
                        break;
                    DebugRequester.Ins.DungeonTimesReset(args[1]);
                    break;

                //增加所有宠物记忆点
                case 22:
                    DebugRequester.Ins.AddPetAngry();
                    break;
                //保存角色数据
                case 23:
                    DebugRequester.Ins.DebugSaveHeroData();
                    break;
                //清空竞技场数据
                case 24:
                    DebugRequester.Ins.DebugArenaClear();
                    break;
                //增加人物属性
                case 25:
                    DebugRequester.Ins.DebugAttrsAdd(args[1], args[2]);
                    break;
                //传送到上一个场景
                case 27:
                    BaseRequester<SceneRequester>.Ins.TeleportLastScene();
                    break;
                // 激活月卡
                case 28:
                    DebugRequester.Ins.ActiveCardMonth(args[1]);
                    break;
                //充值
                case 29:
                    DebugRequester.Ins.Pay(args[1]);
                    break;
                //购买战令
                case 30:
                    DebugRequester.Ins.BuyBattlepass(args[1]);
                    break;
                //增加战令经验
                case 31:
                    DebugRequester.Ins.AddBattlepassExp(args[1]);
                    break;
                //增加成就积分
                case 34:
                    DebugRequester.Ins.AddAchievementScore(args[1]);
                    break;
                //修改竞技场分阶段
                case 36:
                    DebugRequester.Ins.SetArena3v3SectionId(args[1]);
                    break;
                //指定勇士等级
                case 37:
                    DebugRequester.Ins.SetLevel(args[1]);
                    break;
                //宠物全满
                case 38:
                    DebugRequester.Ins.AddAllPet(args[1]);
                    break;
                //宠物怒气
                case 39:
                    DebugRequester.Ins.AddAngry(args[1]);
                    break;
                //购买特惠
                case 43:
                    DebugRequester.Ins.BuySale(args[1], args[2]);
                    break;
                //网页支付测试
                case 45:
                    DebugRequester.Ins.GMWebglRecharge(args[1], args[2], args[3], args[4]);
                    break;
                //vip等级
                case 53:
                    DebugRequester.Ins.SetVipLevel(args[1]);
                    break;
                //计算自身坐标
                case 66:
                    MapTools.PositionToCoord(GlobalModule.SelfData.Unit.Body.Position2D);
                    break;
                //聚焦指定单位
                case 77:
                    // The command is read as '77 <unit type> <guid>': GetUnit takes the guid
                    // first, as in the focus-self case below.
                    Singleton<SceneController>.Ins.FocusedUnit = Singleton<UnitManager>.Ins.GetUnit(args[2], args[1]);
                    break;
                //聚焦自己
                case 78:
                    Singleton<SceneController>.Ins.FocusedUnit = Singleton<UnitManager>.Ins.GetUnit(GlobalModule.SelfData.Guid, UnitType.LEADER);
                    break;
                //无敌模式
                case 88:
                    // Runs the fixed batch of grants in Wudi.
                    Wudi();
                    break;
                //增加天赋点
                case 89:
                    DebugRequester.Ins.AddTalentPoint(args[1]);
                    break;
                //增加技能点
                case 90:
                    DebugRequester.Ins.AddSkillPoint(args[1]);
                    break;
                //主线副本跳过
                case 91:
                    DebugRequester.Ins.OnMainDungeonSkip(args[1], args[2]);
                    break;
                //增加通行证进度
                case 92:
                    DebugRequester.Ins.AddPermitProgress(args[1], args[2]);
                    break;
                //广告观看完成
                case 93:
                    BaseRequester<AdvertisementRequester>.Ins.OnAdvertisementWatchOver(args[1], args[2], -1);
                    break;
                //跳过副本层数
                case 94:
                    DebugRequester.Ins.SkipDungeonLayer(args[1], args[2]);
                    break;
                //开启系统
                case 95:
                    DebugRequester.Ins.OpenSystem();
                    break;
                //复制玩家数据
                case 96:
                    // Passes the raw second token as text rather than the parsed number.
                    DebugRequester.Ins.CopyPlayerData(cmd.Split(' ')[1]);
                    break;
                //蛮荒之地任务
                case 97:
                    if (args.Count <= 1)
                        break;
                    DebugRequester.Ins.SavageLandTaskGive(args[1]);
                    break;
                //蛮荒之地驿站开启
                case 98:
                    if (args.Count <= 2)
                        break;
                    DebugRequester.Ins.SavageLandPostOpen(args[1], args[2]);
                    break;
                //高阶竞技场加星
                case 99:
                    DebugRequester.Ins.HighArenaAddStar();
                    break;
                //隐藏按钮
                case 100:
                    // Opens the HideButton view on the notice UI root.
                    Singleton<ViewManager>.Ins.Open<HideButton>(UIRootType.NoticeUI, null, true, null, null);
                    break;
                //按Id查找怪物
                case 1000:
                    PrintMonsterHpById(args[1]);
                    break;
                //按Guid查找怪物
                case 1001:
                    PrintMonsterHpByGuid(args[1]);
                    break;
            }
        }
        //开启无敌模式（方便测试）
        private void Wudi()
        {
            // Sends fixed currency, buff, level and task grants in one go, using the same requests
            // as commands 2, 9, 37 and 13.
            DebugRequester.Ins.GiveValues(0, 10000000);
            DebugRequester.Ins.GiveValues(1, 10000000);
            DebugRequester.Ins.GiveValues(2, 1000000000);

            DebugRequester.Ins.AddBuff(589);
            DebugRequester.Ins.SetLevel(200);
            DebugRequester.Ins.CompleteTask(500);
        }

        //打印某一个怪物的血量信息
        private void PrintMonsterHpById(int monsterId)
        {
            var map = Singleton<UnitManager>.Ins.GetUnits(UnitType.MONSTER);
            foreach (var item in map.Values)
            {  
                // Stops at the first monster whose table id matches; only when none matches is the
                // error logged.
                if ((item as MonsterData).Db.id == monsterId) return;
            }

            LogUtil.LogError($"指令信息：未找到怪物，怪物Id={monsterId}");
        }

        //打印某一个怪物的血量信息
        private void PrintMonsterHpByGuid(int monsterGuid)
        {
            var unit = Singleton<UnitManager>.Ins.GetUnit(monsterGuid, UnitType.MONSTER);
            // Logs only when no monster unit has that guid.
            if(unit == null)
            {
                LogUtil.LogError($"指令信息：未找到怪物，怪物Guid={monsterGuid}");
            }
        }

        /// <summary>
        /// 按钮绑定
        /// </summary>
        private void BindBtn()
        {
            component.open_btn.OnClickEvent = OnBtnOpen;
            component.auto_btn.OnClickEvent = OnBtnAuto;
            component.send_btn.OnClickEvent = OnBtnSend;
        }

        private void OnBtnOpen()
        {
            // Flips visibility; pre-filling happens only when opening and when DebugData holds a
            // non-negative item id and type.
            bool isActive = !component.cmd_group.gameObject.activeSelf;
            GameObjectUtil.SetActive(component.cmd_group, isActive);
            if (isActive && DebugData.ItemID >= 0 && DebugData.ItemType >= 0)
            {
                // ItemType 0 builds a currency command "2 id 1"; any other type builds an item
                // command "1 id 1".
                if (DebugData.ItemType == 0)//代币
                {
                    cmdInput.text = $"2 {DebugData.ItemID} 1";
                }
                else
                {//物品
                    cmdInput.text = $"1 {DebugData.ItemID} 1";
                }
            }
        }

        private void OnBtnAuto()
        {
            // Each click flips the debug flag and then calls Start.
            Singleton<Escrower>.Ins.DebugRunning = !Singleton<Escrower>.Ins.DebugRunning;
            Singleton<Escrower>.Ins.Start();
        }

        private void OnBtnSend()
        {
            // Splits only on "\r\n" and drops empty lines, so several commands can run in one
            // send; text separated only by "\n" stays one command.
            string[] cmds = cmdInput.text.Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0, end = cmds.Length; i < end; i++)
            {
                SendCMD(cmds[i]);
            }
        }

        private void OnLateUpdate()
        {
            // Shows the client position, its map coordinate and the server x, y when the player's
            // unit and body exist; otherwise shows a placeholder.
            if (GlobalModule.SelfData.Unit != null && GlobalModule.SelfData.Unit.Body != null)
            {
                Point coordPos = MapTools.PositionToCoord(GlobalModule.SelfData.Unit.Body.Position2D);
                component.pos_txt.text = $"前端：{GlobalModule.SelfData.Unit.Body.Position2D}\n前端：{coordPos.ToVector2()}\n后端：({GlobalModule.SelfData.x},{GlobalModule.SelfData.y})";
            }
            else
            {
                component.pos_txt.text = $"暂未获取到数据";
            }
        }
    }
}
