/*
 * Renders one floor row of the climb dungeon in a looping scroll list owned by
 * DungeonClimbSelectWindow. Initialize caches the child widgets and hooks the prize button.
 * SetData compares the row's layer with the player's current Layer and the IsMaxLayer flag from
 * the climb info. From that it chooses the mask, the highlight effects and whether the prize is
 * shown. OnClear releases the looping effect kept from SetData.
 */
using System.Linq;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class DungeonLayerItem : LoopScrollCellItemDelegate
    {
        private Transform effectTrans;
        private ClimbDungeonInfo climbDungeon;
        private Effect effect;
        private int prizeId;
        private Image PrizeBg;
        private Image PrizeIcon;
        private Image Mask;
        private Text prizeNumTxt;
        private Text LayerTxt;

        private ClimbMountainDB db;
        private DungeonClimbSelectWindow win;

        public DungeonLayerItem(DungeonClimbSelectWindow win)
        {
            this.win = win;
        }

        public override void OnClear()
        {
            base.OnClear();
            effect?.Release();
            effect = null;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            effectTrans = transform.Find("Effect");
            PrizeBg = transform.Find("Prize").GetComponent<Image>();
            PrizeIcon = transform.Find("Prize/PrizeIma").GetComponent<Image>();
            Mask = transform.Find("Mask").GetComponent<Image>();
            prizeNumTxt = transform.Find("Prize/Txt").GetComponent<Text>();
            LayerTxt = transform.Find("Level/Txt").GetComponent<Text>();
            transform.Find("Prize").GetComponent<S3Button>().OnClickEvent = OpenItemPop;
        }

        public override void SetData(object data)
        {
            climbDungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<ClimbDungeonInfo>(DungeonType.Climb);
            db = data as ClimbMountainDB;
            int num = 0;
            if (db.PRIZE_ItemStruct != null)
            {
                // Item rewards come first, and the first currency reward is used only when
                // PRIZE_ItemStruct is null. Only the first entry of either is shown.
                prizeId = db.PRIZE_ItemStruct.First().Key;
                num = db.PRIZE_ItemStruct.First().Value;
            }
            else
            {
                prizeId = db.PRIZE_CurrencyStruct1.First().Key;
                num = db.PRIZE_CurrencyStruct1.First().Value;
            }
            
            // Example with current Layer 5, not at max: row 5 is unmasked with effects and prize,
            // row 6 is masked but shows its prize, and row 4 is masked with no prize. At max layer
            // every row is masked and no prize is shown.
            GameObjectUtil.SetActive(Mask.gameObject, climbDungeon.Layer != db.layer || climbDungeon.IsMaxLayer);
            if (climbDungeon.Layer == db.layer && !climbDungeon.IsMaxLayer)
            {
                EffectUtils.PlayEffect(2100127, PrizeBg.transform, Vector2.zero);
                // Only this looping effect is kept in a field, so OnClear can release it when the
                // cell is cleared.
                effect = EffectUtils.PlayEffecting(2100128, effectTrans, Vector2.zero, null);
            }

            if (climbDungeon.Layer <= db.layer)
            {
                GameObjectUtil.SetActive(PrizeBg.gameObject, true);
                ItemBaseDB item = ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeId);
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(item.quality), PrizeBg);
                win.LoadTex2d(UIAssetDefine.AtLoadItem + item.icon, PrizeIcon);
                prizeNumTxt.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(prizeId, num);
            }
            else
            {
                GameObjectUtil.SetActive(PrizeBg.gameObject, false);
            }
            if (climbDungeon.IsMaxLayer)
            {
                GameObjectUtil.SetActive(PrizeBg.gameObject, false);
            }
            LayerTxt.text = $"{db.layer}";
        }

        private void OpenItemPop()
        {
            // Uses the same layer test as the prize display above: only the current floor and
            // floors above it open the item tip.
            if (climbDungeon.Layer <= db.layer)
                TipsUtils.OpenCommonItemPop(prizeId, null);
        }
    }
}
