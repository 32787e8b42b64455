/*
 * Holds a player's VIP level, current VIP score and total VIP experience.
 */
using cfg;
using LitJson;
using Newtonsoft.Json;
using UniRx;

namespace GameCore
{
    public class VipChangeData
    {
        public int curLevel; //当前等级
        public int curVipScore; //当前Vip分数
        public int vipAllScore; //总Vip经验
    }
}
