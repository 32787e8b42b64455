/*
 * ExchangeInfo holds one exchange entry as the responser reads it; ExchangePermit pairs a cost
 * item id with the tab name that BotsInit gives it.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class ExchangeInfo
    {
        public int id; //配置ID
        public int idx; //索引
        public int limitType; //刷新时间类型
        public int limit; //限购数
        public List<string> param= new List<string>();//通用参数
        public Proto.CostProto costProto; //消耗类型
        public Proto.PrizeProto prizeProto; //奖励类型
    }

    public class ExchangePermit
    {
        public int costId;
        public string name;
    }
}
