/*
 * Fills one row of a looping scroll list of stage prizes. Initialize builds the row's component
 * once. SetData then writes the stage number, required score and prize amount of one
 * MeditationStagePrizeDB entry, and marks the row holding the current stage.
 */
namespace HotUpdate.Play
{
    using System.Linq;

    using Cysharp.Threading.Tasks;

    using HotUpdate.Event;

    using HotUpdate.UIExtern;

    using UnityEngine;

    using UnityEngine.UI;

    public class MeditationPrizeItem : LoopScrollCellItemDelegate
    {
        private MeditationPrizeItemComponent component;

        private MeditationPrizePopWindow win;

        public MeditationPrizeItem(MeditationPrizePopWindow win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new MeditationPrizeItemComponent(transform);
        }

        public override void OnRegister()
        {
            base.OnRegister();
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        public override void SetData(object info)
        {
            base.SetData(info);
            // info must be a MeditationStagePrizeDB; the as-cast gives null for any other type,
            // and the next line would then throw.
            MeditationStagePrizeDB mdb = info as MeditationStagePrizeDB;
            // Only the row whose stage equals MeditationData's current stage shows curImg; with
            // current stage 4, row 4 shows it and every other row hides it.
            GameObjectUtil.SetActive(component.curImg, mdb.stage == ManagedSingleton<MeditationData>.Ins.GetStage());
            component.stageTxt.text = mdb.stage.ToString();
            component.needScore.text = mdb.score.ToString();
            // The amount is the value of the first PRIZE_CurrencyStruct entry, formatted by
            // BagData for MeditationData's PrizeId; First throws if that collection is empty.
            component.prizeNum.text = ManagedSingleton<BagData>.Ins
                                                               .GetItemValueStr(
                                                                    ManagedSingleton<MeditationData>.Ins.PrizeId,
                                                                    mdb.PRIZE_CurrencyStruct.First().Value
                                                                   );
        }
    }
}
