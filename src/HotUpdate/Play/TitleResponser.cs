/*
 * Decodes module 31 replies and routes them by sub-id to RoleTitleData, showing localized tips for
 * error codes. Success handlers update the title state first; then the state methods or the
 * handlers fire title events, which the red-dot nodes set up in RoleTitleData listen to.
 * Activation and renewal share TitleActiveResp, which tells them apart by whether the title was
 * already active.
 */
using HotUpdate.Socket;
using HotUpdate.Event;
using Proto;

namespace HotUpdate.Play
{
    public class TitleResponser : BaseResponser
    {
        /// <summary>
        /// Must match TitleRequester's module id.
        /// </summary>
        public override int ModId => 31;
        protected override void OnInit()
        {
            // Each sub-id maps to one handler: list 0, activation error 1 and success 2, renewal
            // error 3 and success 4, upgrade error 5 and success 6, use error 7, use success 8,
            // broadcast 9 and timeout 10.
            handlers.Add(0, OnTitleListOk);
            handlers.Add(7, OnTitleUseOrWearErr);
            handlers.Add(2, OnTitleActivityOk);
            handlers.Add(8, OnTitleUseOk);
            handlers.Add(1, OnTitleErr);
            handlers.Add(9, OnTitleBroadcast);
            handlers.Add(3, RenewalERR);
            handlers.Add(4, RenewalOk);
            handlers.Add(5, UpERR);
            handlers.Add(6, UpOk);
            handlers.Add(10, TitleTimeOut);
        }


        private void OnTitleListOk(ByteBuf buf)
        {
            // Replaces the title state from the full list, then fires Title_AllDataOk so views and
            // red dots refresh against the new data.
            TitlesProto msg = MessageUtils.DeSerialize<TitlesProto>(buf);
            RoleTitleData.Ins.SetTitleInfo(msg);

            EventModule.Ins.TriggerEvent(EventId.Title_AllDataOk);

        }

        private void OnTitleUseOrWearErr(ByteBuf buf)
        {
            // Code 0 reports the title as not active and 1 reports an invalid config id; other
            // codes show nothing.
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 0:
                    TipsUtils.OpenTips(Lang.Ins.Get( "未激活"));
                    break;
                case 1:
                    TipsUtils.OpenTips(Lang.Ins.Get( "非法称谓的配置表id"));
                    break;
                default:
                    break;
            }
        }
        private void OnTitleActivityOk(ByteBuf buf)
        {
            TitleProto TitleProto = MessageUtils.DeSerialize<TitleProto>(buf);
            // The item only carries the id and over time; the activation reply always marks the
            // title active.
            RoleTitleItemPackChildItem data = new RoleTitleItemPackChildItem();
            data.cfgId = TitleProto.Id;
            data.overTime = TitleProto.OverTime;
            RoleTitleData.Ins.TitleActiveResp(data.cfgId, true, data.overTime);
        }

        private void OnTitleUseOk(ByteBuf buf)
        {
            // The id read becomes the worn title.
            int TitleId = SocketByteUtil.ReadInt32(buf);
            RoleTitleData.Ins.TitleUseResp(TitleId);
        }

        private void OnTitleFreshOk(ByteBuf buf)
        {
            // Clears use and wear of the given title through DeleTitleProto.
            int removeId = SocketByteUtil.ReadInt32(buf);
            RoleTitleData.Ins.DeleTitleProto(removeId);
        }

        private void OnTitleCancelOk(ByteBuf buf)
        {
            // Clears whichever slot the pending take-off operation targets.
            RoleTitleData.Ins.TitleCancelResp();
        }

        private void OnTitleErr(ByteBuf buf)
        {
            // Codes 1 to 3 have their own tips; any other code shows the generic unlock tip.
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    //配置表id非法
                    TipsUtils.OpenTips(Lang.Ins.Get("非法称谓的配置表id"));
                    break;
                case 2:
                    //已激活
                    TipsUtils.OpenTips(Lang.Ins.Get( "已激活"));
                    break;
                case 3:
                    //道具不足
                    TipsUtils.OpenTips(Lang.Ins.Get( "道具不足"));
                    break;
                default:
                    //激活失败
                    TipsUtils.OpenTips(Lang.Ins.Get( "不支持道具解锁"));
                    break;
            }
        }

        private void OnTitleBroadcast(ByteBuf buf)
        {
            // Reads the hero id first and the title id after it, matching the payload order. Only
            // the player's own hero updates the displayed title.
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            int diyId = SocketByteUtil.ReadInt32(buf);
            if (GlobalModule.SelfData.HeroId.IsSame(heroId))
            {
                GlobalModule.SelfData.UpdateTitle(diyId, string.Empty);
            }
        }

        private void OnTitleChangeUseErr(ByteBuf buf)
        {

        }

        private void RenewalOk(ByteBuf buf)
        {
            // Renewal takes the same path as activation. Since the title is already active,
            // TitleActiveResp shows the renewal tip and stores the new over time.
            TitleProto TitleProto = MessageUtils.DeSerialize<TitleProto>(buf);
            RoleTitleItemPackChildItem data = new RoleTitleItemPackChildItem();
            data.cfgId = TitleProto.Id;
            data.overTime = TitleProto.OverTime;
            RoleTitleData.Ins.TitleActiveResp(data.cfgId, true, data.overTime);
        }

        private void RenewalERR(ByteBuf buf)
        {
            // Unlisted codes fall through to the generic unlock tip.
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Lang.Ins.Get("非法称谓的配置表id"));
                    break;
                case 2:
                    TipsUtils.OpenTips(Lang.Ins.Get( "未激活"));
                    break;
                case 3:
                    TipsUtils.OpenTips(Lang.Ins.Get( "道具不足，无法续期"));
                    break;
                default:
                    TipsUtils.OpenTips(Lang.Ins.Get( "不支持道具解锁"));
                    break;
            }
        }

        private void UpOk(ByteBuf buf)
        {
            // Increments the stored level before Title_UpOk fires, so listeners read the new
            // level.
            int diyId = SocketByteUtil.ReadInt32(buf);
            //称谓升星成功，更新数据
            RoleTitleData.Ins.OnUpdata(diyId);
            EventModule.Ins.TriggerEvent(EventId.Title_UpOk);
        }


        private void UpERR(ByteBuf buf)
        {
            // Codes outside 1 to 5 show no tip.
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {                
                case 1:
                    TipsUtils.OpenTips(Lang.Ins.Get( "非法称谓的配置表id"));
                    break;
                case 2:
                    TipsUtils.OpenTips(Lang.Ins.Get( "未激活"));
                    break;
                case 3:
                    TipsUtils.OpenTips(Lang.Ins.Get( "已达到最大等级"));
                    break;
                case 4:
                    TipsUtils.OpenTips(Lang.Ins.Get( "道具不足"));
                    break;
                case 5:
                    TipsUtils.OpenTips(Lang.Ins.Get( "不支持升级"));
                    break;

            }
        }

        
        private void TitleTimeOut(ByteBuf buf)
        {
            // Marks the title expired; RoleTitleData.TimeOut fires Title_TimeOut.
            int diyId = SocketByteUtil.ReadInt32(buf);            
            RoleTitleData.Ins.TimeOut(diyId);
        }

    }
}
