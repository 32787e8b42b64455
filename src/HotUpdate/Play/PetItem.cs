/*
 * Scroll-list cell that draws one PetInfo: icon, quality background, type icon, level, upgrade
 * material progress and status badges, all greyed and locked while the pet is inactive. When it is
 * selected it shows a highlight. If its own GameObject is also the EventSystem's current
 * selection, it plays a squash-and-stretch scale pulse. The pulse sequence is built once, reused
 * by restarting it, and killed in OnClear. Textures load through the GrowUpMainWindow that
 * Initialize fetches, so Initialize must run before SetData.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using HotUpdate.UIExtern;
using HotUpdate;
using HotUpdate.Play;

namespace HotUpdate.Play
{
    public class PetItem : LoopScrollCellItemDelegate
    {
        private PetItemComponent component;
        private GrowUpMainWindow win;
        private Sequence clickTween;
        private PetInfo info;

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new PetItemComponent(transform);
            win = WindowManager.Ins.Get<GrowUpMainWindow>();
        }

        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
            // IsSelected alone is not enough; the pulse plays only when this cell's own object
            // holds the EventSystem selection.
            if (IsSelected && EventSystem.current.currentSelectedGameObject == component.mTransform.gameObject)
            {
                if(clickTween == null)
                {
                    // Auto-kill is off so the same sequence can be restarted on later selections:
                    // 0.15 s to (0.9, 1.1) and 0.15 s back to 1.
                    clickTween = DOTween.Sequence().SetAutoKill(false);
                    clickTween.Append(component.mTransform.DOScale(new Vector3(0.9f, 1.1f, 1.0f), 0.15f));
                    clickTween.Append(component.mTransform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.15f));
                }else
                {
                    // A pulse still running is finished first, then replayed from the start.
                    DoTweenUtil.Complete(clickTween, false);
                    clickTween.Restart();
                }
            }
            component.selected_Ima.gameObject.SetActive(IsSelected);   
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            info = data as PetInfo;
            // Null or non-PetInfo data leaves every visual as it was from the previous bind.
            if (info == null)
            {
                return;
            }
            // The object name carries the DB id, e.g. id 1001 gives "PetItem1001".
            component.mTransform.name = "PetItem" + info.DB.id;
            bool canUpgrade = info.CanUpgrade;
            bool canCompose = info.CanCompose;
            bool isActive = info.IsActive;
            int count = info.UpgradeOwnCostNum;
            int totalCount = info.UpgradeNeedCostNum;

            win.LoadTex2d(UIAssetDefine.AtLoadPet + info.DB.icon, component.itemIcon_ima);
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(info.DB.quality), component.itemBg_Ima);
            var db = DB.Get<PetTypeDB>(info.DB.type);
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + db.petIcon, component.wuxing_Img);
            component.info_Grp.gameObject.SetActive(isActive);
            component.canUp_Ima.gameObject.SetActive(canUpgrade);
            component.canMerge_Ima.gameObject.SetActive(canCompose);
            // The in-use badge gives way to the upgrade and compose badges; it shows only when
            // both of those are hidden.
            component.itemUse_Ima.gameObject.SetActive(info.IsPutOn && !canUpgrade && !canCompose);
            component.itemLock_Ima.gameObject.SetActive(!isActive);
            component.wuxing_Img.gameObject.SetActive(isActive);
            component.itemIcon_ima.Gray(!isActive);
            component.itemBg_Ima.Gray(!isActive);
            component.lv_Txt.text = info.Level.ToString();
            component.lv_Txt.color = info.IsMaxLevel ? Color.yellow : Color.white;
            component.pro_Txt.text = count.ToString() + "/" + totalCount.ToString();
            // The float cast avoids integer division: 3 of 10 gives 0.3. With totalCount 0, the
            // float division gives Infinity, or NaN for 0/0.
            component.matPro_Grp.GetComponent<ProcessBar>().SetProcess(count / (float)totalCount);
        }

        public override void OnClear()
        {
            base.OnClear();
            KillTween();
        }

        /// <summary>
        /// Nulling the field makes the next qualifying selection build a fresh sequence.
        /// </summary>
        private void KillTween()
        {
            if(clickTween != null)
            {
                clickTween.Kill();
                clickTween = null;
            }
        }

        public void PlayComposeEffect()
        {
            EffectUtils.PlayEffect(2100002, component.mTransform, Vector3.zero);
        }
    }
}
