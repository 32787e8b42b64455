/*
 * Sends the two gods-war requests, entering the scene and fetching scene info; each builds a send
 * buffer from the GodsWar module id and a request id and sends it with no payload.
 */
using HotUpdate;
using UnityEngine;
using HotUpdate.Play;
using AOT;

namespace HotUpdate.Play
{
    public class GodsWarRequester : BaseRequester<GodsWarRequester>
    {
        readonly int ModId = (int)MSGModDef.GodsWar;


        //进入众神之战场景
        public void ReqEnterGodsWarScene()
        {
            InitSendBuf(ModId, (int)ReqInfo.EnterGodsWarScene);
            DoSend(false);
        }

        //众神之战场景信息
        public void ReqGodsWarSceneInfo()
        {
            InitSendBuf(ModId, (int)ReqInfo.GodsWarSceneInfo);
            DoSend(false);
        }
    }
}
