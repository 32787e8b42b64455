/*
 * Shows one reward as an icon and count from a RewardsData. The icon path is looked up in
 * CurrencyDB or ComitemDB depending on the reward type.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GuardianSelectItem : LoopScrollCellItemDelegate
    {
        private Text Count;
        private Image Icon_Ima;
        private RewardsData rewardsData;
        private GameObject HD;
        private GuardianSelectView win;

        public GuardianSelectItem(GuardianSelectView window)
        {
            win = window;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            Count = transform.Find("rewardsitem_num_txt").GetComponent<Text>();
            Icon_Ima = transform.Find("rewardsitem_Ima").GetComponent<Image>();
        }
        public override void OnClear()
        {
            base.OnClear();
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            rewardsData = data as RewardsData;
            // Any other reward type leaves the icon and count from the cell's previous use
            // unchanged.
            if (rewardsData.type == ItemType.Currency)
            {
                CurrencyDB currencyDB = DB.Get<CurrencyDB>(rewardsData.id);
                // Currency and common items share the item icon folder; only the table that
                // supplies the icon name differs.
                win.LoadTex2d(UIAssetDefine.AtLoadItem + currencyDB.icon, Icon_Ima);
                Count.text = rewardsData.count.ToString();
            }
            else if (rewardsData.type == ItemType.CommonItem)
            {
                ComitemDB commitemDB = DB.Get<ComitemDB>(rewardsData.id);
                win.LoadTex2d(UIAssetDefine.AtLoadItem + commitemDB.icon, Icon_Ima);
                Count.text = rewardsData.count.ToString();
            }
        }
    }
}
