/*
 * Fills one row of a scrolling list describing a stronghold held by the guild. SetData looks up
 * the live StrongholdInfo by the row's id and combines it with the row's own score, diamond and
 * capture time. The yield per unit_time comes from prize tables indexed by stronghold type, and
 * the tip line says whether the local player is in the garrison.
 */
using AOT;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class StrongholdSituationGuildItem : LoopScrollCellItemDelegate
    {
        BaseView view;
        StrongholdSituationGuildItemComponent component;
        StrongholdSituationGuildInfo info;
       public StrongholdSituationGuildItem(BaseView view)
       {
            this.view = view;
       }
       public override void Initialize(LoopScrollCellItem item, Transform transform)
       {
            base.Initialize(item, transform);
            component = new StrongholdSituationGuildItemComponent(transform);
       }

        public override void SetData(object data)
        {
            base.SetData(data);
            info = data as StrongholdSituationGuildInfo;
            StrongholdInfo strongholdInfo = ManagedSingleton<StrongholdData>.Ins.GetStronghold(info.strongholdId);
            component.name.text = ManagedSingleton<StrongholdData>.Ins.GetStrongholdName(strongholdInfo);
            component.record.text = string.Format(Singleton<Lang>.Ins.Get("持续：+{0}战绩/{1}分钟"), ManagedSingleton<StrongholdData>.Ins.ScorePrize[strongholdInfo.db.type], ManagedSingleton<StrongholdData>.Ins.Db.unit_time);
            component.diamond.text = string.Format(Singleton<Lang>.Ins.Get("钻石：+{0}/{1}分钟"), ManagedSingleton<StrongholdData>.Ins.DiamondPrize[strongholdInfo.db.type], ManagedSingleton<StrongholdData>.Ins.Db.unit_time);
            bool selfGarrisoned = strongholdInfo.garrisonList.Exists((x) => GlobalModule.SelfData.HeroId.IsSame(x.Id));
            if (selfGarrisoned)
            {
                component.tips.text = Singleton<Lang>.Ins.Get("本人正在驻守...");
            }
            else
            {
                component.tips.text =  "<color=#a66747>" + Singleton<Lang>.Ins.Get("未参与驻守")+"</color>";
            }
            // Both times are in milliseconds; the elapsed value is truncated to whole minutes, so
            // 150000 ms shows as 2.
            long time = Singleton<ServerTime>.Ins.Time - info.time;
            component.time.text = string.Format(Singleton<Lang>.Ins.Get("已占领时间：{0}分钟"), (int)(time / 1000 / 60));
            component.award1Num.text = info.score.ToString();
            component.award2Num.text = info.diamond.ToString();
            view.LoadTex2d(UIAssetDefine.AtLoadStronghold + ManagedSingleton<StrongholdData>.Ins.GetStrongholdIcon(strongholdInfo.db.type), component.headIcon);
            // The second award icon is the icon of item base entry 1, looked up through the bag
            // data.
            view.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(1).icon, component.award2Icon);
        }
    }
}
