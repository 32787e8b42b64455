/*
 * Handles module 98 replies. Sub 0 carries blocks of race, count and that many type/num pairs
 * until the buffer is empty. They are stored through SetInfosData, after which the module is
 * initialized and the GetData event fires. Sub 2 carries a race followed by type/num pairs. Types
 * whose count changed are collected before the stored count is overwritten, and that list goes out
 * with the EatOk event. Sub 1 turns an error code into tips.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
namespace HotUpdate.Play
{
    public class QuenchedBodyResponser:BaseResponser
    {
        public override int ModId => 98 ;
        protected override void OnInit()
        {
            base.OnInit();
            handlers.Add(0,OnGetOk);

            handlers.Add(2,OnEatPillOk);
            handlers.Add(1,OnEatPillErr);
        }

        void OnGetOk(ByteBuf buf)
        {
            while (buf.ReadableCount > 0)
            {
                var race = buf.ReadInt32();
                var count = buf.ReadInt32();

                for (int i = 0; i < count; i++)
                {
                    var type = buf.ReadInt32();
                    var num = buf.ReadInt32();
                    
                    
                    ManagedSingleton<QuenchedBodyData>.Ins.SetInfosData(race,type, num);
                }
                
            }
            // Runs only after every block has been stored.
            ManagedSingleton<QuenchedBodyMoudle>.Ins.OnInitialize();
            
            Singleton<EventModule>.Ins.TriggerEvent(EventId.QuenchedBody_GetData);
        }

        void OnEatPillOk(ByteBuf buf)
        {
            int race = buf.ReadInt32();

            var list = ManagedSingleton<QuenchedBodyData>.Ins.GetPillsList(race);
            List<int> eatId = new List<int>();
            while (buf.ReadableCount > 0)
            {
                int type= buf.ReadInt32();
                int num = buf.ReadInt32();
                
                foreach (var pill in list)
                {
                    if (type == pill.type)
                    {
                        // Compared before SetInfosData overwrites the count. For example, stored 2
                        // and received 4 marks that type as eaten.
                        if (num != pill.count)
                        {
                            eatId.Add(type);
                        }
                        break;
                    }
                }
                ManagedSingleton<QuenchedBodyData>.Ins.SetInfosData(race,type, num);
            }
            
            Singleton<EventModule>.Ins.TriggerEvent(EventId.QuenchedBody_EatOk,null,eatId);
        }

        void OnEatPillErr(ByteBuf buf)
        {
            int code = buf.ReadInt32();
            
            // Codes 3 and 4 also show a localized player tip; the other codes show only the server
            // code tip; unlisted codes show nothing.
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("格子位置非法", code);
                    //格子位置非法
                    break;
                case 2:
                    //类型非法
                    TipsUtils.ServerErrorCodeOpenTips("类型非法", code);
                    break;
                case 3:
                    //类型数量
                    TipsUtils.OpenTips(Lang.Ins.Get("已达吞噬上限，请提升古神星级"));
                    TipsUtils.ServerErrorCodeOpenTips("类型数量", code);
                    break;
          
                case 4:
                    //条件不足
                    TipsUtils.OpenTips(Lang.Ins.Get("古神总星级不足"));
                    TipsUtils.ServerErrorCodeOpenTips("条件不足", code);
                    break;
                case 5:
                    //消耗不足
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", code);
                    break;
            }
            
            
        }
    }
}
