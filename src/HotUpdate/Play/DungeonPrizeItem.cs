/*
 * A scroll cell in DungeonWuxingPrizePopWindow that shows one Wuxing prize tier. The highlighted
 * background marks the tier whose level equals the window's Level, and up to two reward amounts go
 * into num1 and num2. Refresh can be called again to move the highlight after the window's Level
 * changes.
 */
using AOT;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class DungeonPrizeItem : LoopScrollCellItemDelegate
    {
        private DungeonWuxingPrizeItemComponent component;
        private WuxingPrizeDB prizeDb;

        private DungeonWuxingPrizePopWindow win;


        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new DungeonWuxingPrizeItemComponent(transform);
            win = Singleton<WindowManager>.Ins.Get<DungeonWuxingPrizePopWindow>();
        }

        public override void OnClear()
        {
            base.OnClear();
        }

        public override void SetData(object data)
        {
            prizeDb = data as WuxingPrizeDB;
            Refresh();
        }

        public void Refresh()
        {
            GameObjectUtil.SetActive(component.bg.gameObject, prizeDb.level != win.Level);
            GameObjectUtil.SetActive(component.bgOn.gameObject, prizeDb.level == win.Level);
            component.level_Txt.text = string.Format("{0}", prizeDb.level);
            int i = 0;
            // The first reward's amount goes to num1, and every later one overwrites num2, so with
            // three entries num2 shows the third. With no item rewards, both texts keep their
            // earlier values.
            if (prizeDb.PRIZE_ItemStruct != null)
            {
                foreach (var data in prizeDb.PRIZE_ItemStruct)
                {
                    if (i == 0)
                    {
                        component.num1.text = data.Value.ToString();
                    }
                    else
                    {
                        component.num2.text = data.Value.ToString();
                    }

                    i++;
                }
            }
        }
    }
}
