/*
 * Shows one entry of an equipment result list, either as an item with a count or as a level change
 * from an old to a new level. SetData reads its layout from an int array and looks up the
 * equipment by id for the icon, quality frame and quality text. PlayEffect plays an effect on the
 * icon.
 */
using AOT;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class EquipResultItem : LoopScrollCellItemDelegate
    {
        private Image Icon, IconQua;
        private Text QuaTxt, NumTxt, OldLvTxt, NewLvTxt;
        private GameObject UpGrp;

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            Icon = transform.Find("ItemGrp/ItemIcon_ima").GetComponent<Image>();
            IconQua = transform.Find("ItemGrp/ItemBg_Ima").GetComponent<Image>();
            QuaTxt = transform.Find("ItemGrp/Qua_Txt").GetComponent<Text>();
            NumTxt = transform.Find("Num_Txt").GetComponent<Text>();
            OldLvTxt = transform.Find("UpGrp/OldLv").GetComponent<Text>();
            NewLvTxt = transform.Find("UpGrp/NewLv").GetComponent<Text>();
            UpGrp = transform.Find("UpGrp").gameObject;
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // Array layout: [0] equipment id, [1] count or new level, [2] type, and [3] old level
            // read only when type is 1.
            var info = data as int[];
            var id = info[0];
            var num = info[1];
            var type = info[2];
            var equipInfo = ManagedSingleton<EquipData>.Ins.GetEquipById(id);
            var win = Singleton<WindowManager>.Ins.GetShowed<ActorMainWindow>();
            // Icons load only while ActorMainWindow is showing; otherwise the previous sprites
            // stay.
            if (win != null)
            {
                win.LoadTex2d(UIAssetDefine.AtLoadItem + equipInfo.db.icon, Icon);
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(equipInfo.db.quality), IconQua);
            }

            // Type 1 shows "old → new" with info[1] as the new level; any other type shows info[1]
            // as a count.
            if (type == 1)
            {
                GameObjectUtil.SetActive(NumTxt.gameObject, false);
                GameObjectUtil.SetActive(UpGrp, true);
                var oldLv = info[3];
                OldLvTxt.text = oldLv.ToString();
                NewLvTxt.text = num.ToString();
            }
            else
            {
                GameObjectUtil.SetActive(NumTxt.gameObject, true);
                GameObjectUtil.SetActive(UpGrp, false);
                NumTxt.text = num.ToString();
            }
            // Set in both branches, after the icon loads.
            QuaTxt.text = UIConfigure.NumToSprite(equipInfo.db.jieLevel, equipInfo.db.quality);
        }

        public override void OnClear()
        {
            base.OnClear();
        }
        
        public void PlayEffect()
        {
            EffectUtils.PlayEffect(2100009, Icon.transform);
        }
    }
}
