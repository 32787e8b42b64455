/*
 * Tip categories are numbered from 1, so a zero value matches no member.
 */
using LitJson;
using HotUpdate.Play;


namespace HotUpdate.Play
{
    public enum Tips_type
    {
        actor = 1,              //角色
        pet = 2,                //宠物        
        card = 3,              // 卡牌
        weapon = 4           //神兵
    }
}
