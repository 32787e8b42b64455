/*
 * Shows a full-screen gallery of actor portraits grouped by quality, one tab per quality tier.
 * Selecting a tab in the bottom toggle group records the tier, then filters and sorts the actor
 * table. It then lays out pooled portrait clones using each actor's position, scale and name
 * offsets from the table. curType is the state shared between the tab callback and the layout
 * code, and it is reset when the window unregisters so the next show starts clean.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ActorShareWindow : DoWindow
    {
        private ActorShareComponent component;

        private ToggleGroupEX labelToggleGroup;
        private Transform ImgGrid;
        private GameObject item;

        /// <summary>
        /// Pool of portrait clones that only grows; entries beyond the current tab's count stay
        /// hidden.
        /// </summary>
        private List<ShareItem> itemList = new List<ShareItem>();
        private List<ActorDB> curList = new List<ActorDB>();

        /// <summary>
        /// Tier of the open tab; None means no tab has been opened since the last unregister.
        /// </summary>
        private QualitType curType = QualitType.None;

        public ActorShareWindow()
        {
            LoadViewPrefab("Illustration/ActorShare.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();

            component = new ActorShareComponent(Transform);

            IsFullScreen = true;

            labelToggleGroup = component.botToggleGroup.GetComponent<ToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;

            // Tab order is fixed: the first tab is SSS, then SS, then S. OnChildSwitch casts this
            // data back to QualitType.
            labelToggleGroup.childs[0].data = QualitType.SSS;
            labelToggleGroup.childs[1].data = QualitType.SS;
            labelToggleGroup.childs[2].data = QualitType.S;

            ImgGrid = component.imgView.transform;
            item = component.imgItem.gameObject;
            // The template stays hidden; only its clones are shown.
            GameObjectUtil.SetActive(item, false);

            component.goBack_Btn.OnClickEvent = Close;
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Opens on the SSS tab each time the window is shown.
            labelToggleGroup.childs[0].isOn = true;
        }

        protected override void OnRegister()
        {
            labelToggleGroup.SetAllTogglesOff(true);
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            // Without this reset, showing the window again and selecting the same tier would hit
            // the early return in OnChildSwitch and leave stale portraits.
            curType = QualitType.None;
        }

        /// <summary>
        /// 切换tab签回调
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isOn"></param>
        /// <param name="d"></param>
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            if (d == null)
                return;

            var type = (QualitType)d;

            // Reselecting the tab that is already open does nothing, while a switch-off event for
            // that tab still reaches the else branch.
            if (type == curType && isOn)
                return;

            if (isOn == true)
            {
                curType = type;
                OnOpenTab();

                // The selected tab shows its light and img children and hides dark; a deselected
                // tab gets the reverse below.
                GameObjectUtil.SetActive(labelToggleGroup.childs[index].transform.Find("dark").gameObject, false);
                GameObjectUtil.SetActive(labelToggleGroup.childs[index].transform.Find("light").gameObject, true);
                GameObjectUtil.SetActive(labelToggleGroup.childs[index].transform.Find("img").gameObject, true);
            }
            else
            {
                GameObjectUtil.SetActive(labelToggleGroup.childs[index].transform.Find("dark").gameObject, true);
                GameObjectUtil.SetActive(labelToggleGroup.childs[index].transform.Find("light").gameObject, false);
                GameObjectUtil.SetActive(labelToggleGroup.childs[index].transform.Find("img").gameObject, false);
            }
        }

        /// <summary>
        /// 开启标签page,展示角色头像
        /// </summary>
        private void OnOpenTab()
        {
            curList.Clear();

            // Keeps only actors of the open tier and skips id 0.
            foreach (var s in DB.GetAll<ActorDB>())
            {
                if (s.Value.quality == (int)curType && s.Value.id != 0)
                {
                    curList.Add(s.Value);
                }
            }
            // Sorts ascending by shareOrder, so orders 3, 1, 2 become 1, 2, 3.
            curList.Sort((a, b) => { return a.shareOrder == b.shareOrder ? 0 : (a.shareOrder > b.shareOrder ? 1 : -1); });

            openTabInfo();
        }

        /// <summary>
        /// 打开标签头像信息
        /// </summary>
        private void openTabInfo()
        {
            // Hides every pooled clone first so that portraits left over from a larger tier
            // disappear.
            for (int i = 0, count = itemList.Count; i < count; i++)
            {
                GameObjectUtil.SetActive(itemList[i].obj, false);
            }

            for (int i = 0; i < curList.Count; i++)
            {
                // Adds one clone for each missing slot; existing clones are reused by index and
                // refilled below.
                if (itemList.Count <= i)
                {
                    var cloneObj = GameObject.Instantiate(item, ImgGrid, false);
                    GameObjectUtil.SetActive(cloneObj, true);

                    ShareItem share = new ShareItem(cloneObj, curList[i]);
                    itemList.Add(share);
                }

                GameObjectUtil.SetActive(itemList[i].obj, true);

                LoadTex2dAndSetNative(UIAssetDefine.AtLoadShareIcon + curList[i].shareIcon, itemList[i].icon);
                var ai = ManagedSingleton<ActorData>.Ins.GetActorByActorId(curList[i].id);
                // Each icon is grey unless ActorData returns an actor with a proto for this id.
                if (ai != null && ai.proto != null)
                {
                    itemList[i].icon.Gray(false);
                }
                else
                {
                    itemList[i].icon.Gray(true);
                }

                itemList[i].name.text = Lang.Ins.DBGet(curList[i].name).GetVertical();
                itemList[i].namePos.localPosition = new Vector2(curList[i].nameShareX, curList[i].nameShareY);
                itemList[i].obj.transform.localPosition = new Vector2(curList[i].shareX, curList[i].shareY);
                // Scale is stored in percent, so a value of 80 gives 0.8 on every axis.
                itemList[i].obj.transform.localScale = new Vector3(curList[i].scale / 100f, curList[i].scale / 100f, curList[i].scale / 100f);
            }

            // The quality backdrop and the shadow image follow the open tier, not any single
            // actor.
            LoadTex2d(UIAssetDefine.AtLoadShareQualityBg + UIConfigure.GetShareQualityImg(curType), component.qualityImg);
            LoadTex2d(UIAssetDefine.AtLoadShareQualityBg + UIConfigure.shadowShareImg(curType), component.shadowImg);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
    }
}
