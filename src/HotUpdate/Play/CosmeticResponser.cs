/*
 * Keeps the local decoration state for bubbles, photo frames and heads in step with cosmetic
 * module replies. The full-info reply rebuilds every entry with a positive level, plus the one in
 * use, through PhotoFrameData and then raises a UI event. Upgrade and dress-up replies patch
 * single entries and the player's own selected ids, and error replies turn server codes into tips.
 * State values are used as plain numbers: 2 marks an owned entry, 0 the entry in use, and 1 or 3
 * an entry not yet activated.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.UI;
using Proto;

namespace HotUpdate.Play
{
    internal class CosmeticResponser : BaseResponser
    {
        public override int ModId => (int)ModuleConst.Cosmetic;

        protected override void OnInit()
        {
            handlers.Add((int)CosmeticCmdConst.Get, OnGetAllInfo);
            handlers.Add((int)CosmeticCmdConst.UpdateErr, OnUpdateErr);
            handlers.Add((int)CosmeticCmdConst.UpdateOk, OnUpdateOK);

            handlers.Add((int)CosmeticCmdConst.DressUpErr, OnUseErr);
            handlers.Add((int)CosmeticCmdConst.DressUpOk, OnUseOK);

            handlers.Add((int)CosmeticCmdConst.CollectErr, OnCollectErr);
            handlers.Add((int)CosmeticCmdConst.CollectOk, OnCollectOK);
        }

        //获取装饰的信息
        private void OnGetAllInfo(ByteBuf buf)
        {
            CosmeticProto cosmeticProto = buf.DeSerialize<CosmeticProto>();
            // Level lists are zero-based while ids start at 1, so Level[0] = 3 records id 1 at
            // level 3. Entries at level 0 are left untouched.
            for (int i = 0; i < cosmeticProto.Bubbles.Level.Count; i++)
            {
                if (cosmeticProto.Bubbles.Level[i] > 0)
                {
                    ManagedSingleton<PhotoFrameData>.Ins.UpDateDecorationState(DecorationType.Bubble, i + 1, 2, cosmeticProto.Bubbles.Level[i]);
                }
            }
            // Runs after the loop, so the in-use id ends with state 0 even if the loop just set it
            // to 2.
            ManagedSingleton<PhotoFrameData>.Ins.UpDateDecorationState(DecorationType.Bubble, cosmeticProto.Bubbles.Use, 0);

            for (int i = 0; i < cosmeticProto.Frames.Level.Count; i++)
            {
                if (cosmeticProto.Frames.Level[i] > 0)
                {
                    ManagedSingleton<PhotoFrameData>.Ins.UpDateDecorationState(DecorationType.Photo, i + 1, 2, cosmeticProto.Frames.Level[i]);
                }
            }
            ManagedSingleton<PhotoFrameData>.Ins.UpDateDecorationState(DecorationType.Photo, cosmeticProto.Frames.Use, 0);

            for (int i = 0; i < cosmeticProto.Heads.Level.Count; i++)
            {
                if (cosmeticProto.Heads.Level[i] > 0)
                {
                    ManagedSingleton<PhotoFrameData>.Ins.UpDateDecorationState(DecorationType.Head, i + 1, 2, cosmeticProto.Heads.Level[i]);
                }
            }
            ManagedSingleton<PhotoFrameData>.Ins.UpDateDecorationState(DecorationType.Head, cosmeticProto.Heads.Use, 0);

            // InitHd runs once all three categories are filled, and the event fires last so
            // listeners read complete data.
            ManagedSingleton<PhotoFrameData>.Ins.InitHd();
            //通知ui刷新
            Singleton<EventModule>.Ins.TriggerEvent(EventId.RoleBase_DecotationInfoGetOk);
        }

        //升级或者激活4类装饰的失败
        private void OnUpdateErr(ByteBuf buf)
        {
            // Codes 1 and 2 share the same text but still pass their own code to the tip.
            int errCode = buf.ReadInt32();
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("已达最大等级", errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不够", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("升级装饰失败未知类型的错误id", errCode);
                    break;
            }
            // This generic tip follows every error code, after the code-specific one.
            TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("激活失败"));
        }

        //升级4类类装饰信息
        private void OnUpdateOK(ByteBuf buf)
        {
            // The type is read before the id, the same order the upgrade request writes them.
            DecorationType type = (DecorationType)buf.ReadInt32();
            int id = buf.ReadInt32();
            //激活：装饰信息之前未激活则激活
            DecorationInfo temp = ManagedSingleton<PhotoFrameData>.Ins.GetInfo(type, id);
            // An entry in state 1 or 3 becomes owned at level 1 and raises ActiveOk; any other
            // state is treated as an upgrade.
            if (temp.ActState == 1 || temp.ActState == 3)
            {
                ManagedSingleton<PhotoFrameData>.Ins.UpDateDecorationState(type, id, 2, 1);
                ManagedSingleton<PhotoFrameData>.Ins.SetHD(type, id, true);
                Singleton<EventModule>.Ins.TriggerEvent(EventId.RoleBase_ActiveOk);                     
            }
            else
            {//升级：id不变，装饰等级+1
                // An upgrade changes only the level on the returned info; the state and in-use
                // marking are left as they are.
                temp.Level += 1;
            }
            // UpdateOk fires after both branches, so listeners receive it for activations too.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.RoleBase_UpdateOk);
        }

        //使用装饰的失败
        private void OnUseErr(ByteBuf buf)
        {
            int errCode = buf.ReadInt32();
            // Code 1 gets its own tip and returns; every other code shows the generic
            // unknown-error tip.
            if (errCode == 1)
            {
                TipsUtils.ServerErrorCodeOpenTips("已经激活了", errCode);
                return;
            }
            TipsUtils.ServerErrorCodeOpenTips("使用装饰失败未知类型的错误id", errCode);
        }
        //使用装饰的信息
        private void OnUseOK(ByteBuf buf)
        {
            DecorationType type = (DecorationType)buf.ReadInt32();
            int id = buf.ReadInt32();
            // For each type, -1 in the player's stored id means nothing was in use. Otherwise the
            // old id returns to state 2 before the new id is stored.
            if (type == DecorationType.Photo)
            {
                //之前激活过
                if (GlobalModule.SelfData.frameId != -1)
                {
                    ManagedSingleton<PhotoFrameData>.Ins.UpDateDecorationState(type, GlobalModule.SelfData.frameId, 2);
                }
                GlobalModule.SelfData.frameId = id;
            }
            else if (type == DecorationType.Head)
            {
                //之前激活过
                if (GlobalModule.SelfData.headId != -1)
                {
                    ManagedSingleton<PhotoFrameData>.Ins.UpDateDecorationState(type, GlobalModule.SelfData.headId, 2);
                }
                GlobalModule.SelfData.headId = id;
                //刷新后台
                DungeonData dungeonData = ManagedSingleton<DungeonData>.Ins;
                // Only a head change triggers this report; frame and bubble changes do not.
                BackstageModule backstageModule = Singleton<BackstageModule>.Ins;
                // The report string joins the main dungeon's max layer and wave, so layer 5 and
                // wave 3 give "5-3".
                string wlStr = $"{dungeonData.MainDungeon.MaxLayer}-{dungeonData.MainDungeon.MaxWave}";
                backstageModule.InfoReport(GlobalModule.SelfData.HeroId.Id.ToString(),
                                           GlobalModule.SelfData.Name,
                                           GlobalModule.SelfData.level,
                                           GlobalModule.SelfData.headId,
                                           wlStr);
            }
            else if (type == DecorationType.Bubble)
            {
                //之前激活过
                if (GlobalModule.SelfData.bubbleId != -1)
                {
                    ManagedSingleton<PhotoFrameData>.Ins.UpDateDecorationState(type, GlobalModule.SelfData.bubbleId, 2);
                }
                GlobalModule.SelfData.bubbleId = id;
            }
            // Runs for every type, including types that match no branch above, and marks the new
            // id as in use.
            ManagedSingleton<PhotoFrameData>.Ins.UpDateDecorationState(type, id, 0);
            TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("装饰成功")); 
            // The head window is closed only when it is showing.
            if (Singleton<WindowManager>.Ins.IsShowActiveSelf<RoleHeadWindow>()) 
            {
                //关闭弹窗
                Singleton<WindowManager>.Ins.Close<RoleHeadWindow>(true); 
            }
        }

        //合成装饰的失败
        private void OnCollectErr(ByteBuf buf)
        {
            int errorCode = buf.ReadInt32();
            // Only codes 1 and 2 show a tip; any other code shows nothing.
            switch (errorCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("count非法", errorCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("装饰激活数量不够", errorCode);
                    break;
            }
        }

        //合成装饰的信息
        private void OnCollectOK(ByteBuf buf)
        {
            var tempType = (DecorationType)buf.ReadInt32();
            var tempCount = buf.ReadInt32();
        }
    }
}
