/*
 * Popup that shows the personal practice reward table. OnInited clones the prize icon template
 * into two images. When SwitchView gets data, it computes the player's prize level from
 * GuildPracticeData, and LoadView fills the icons from the first personal prize row and the scroll
 * list from all rows, positioned at that level. Hiding clears the list and turns off the mask.
 */
namespace HotUpdate.Play
{
    using System.Collections.Generic;
    using System.Linq;
    using HotUpdate.UIExtern;
    using UnityEngine;
    using UnityEngine.UI;

    public class GuildPracticePersonRewardPop : DoWindow
    {
        private GuildPracticePersonRewardPopComponent component;

        private LoopScrollCellList rewardScroll;

        public int Level { get; private set; }

        /// <summary>
        /// Icon pool for the first row's rewards; its size of two caps how many of that row's
        /// rewards can show.
        /// </summary>
        private List<Image> images = new();
        public GuildPracticePersonRewardPop()
        {
            LoadViewPrefab("Guild/GuildPractice/GuildPracticePersonRewardPop.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new GuildPracticePersonRewardPopComponent(Transform);
            rewardScroll = component.reward_scroll.GetComponent<LoopScrollCellList>();
            rewardScroll.SetItemLogicDelegate(() =>
            {
                return new GuildPracticePersonRewardItem();
            });
            // Creates images only while the pool holds fewer than two, so a repeated OnInited
            // reuses them. Each image is parented under prize_group and shown.
            for (int i = 0; i < 2; i++)
            {
                if (images.Count <= i)
                {
                    var obj = Object.Instantiate(component.prize_icon_img.gameObject, component.prize_group.transform);
                    images.Add(obj.GetComponent<Image>());
                }
                images[i].transform.SetParent(component.prize_group.transform);
                GameObjectUtil.SetActive(images[i], true);
            }
        }

        protected override void OnShow()
        {
            GameObjectUtil.SetActive(component.mask, true);
            base.OnShow();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // Both texts use the same key; a null result becomes an empty string.
            component.title_txt.text = Lang.Ins.Get("个人奖励") ?? "";
            component.person_hurt_txt.text = Lang.Ins.Get("个人奖励") ?? "";
        }

        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mask, false);
            rewardScroll.Clear();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            InitBtnEvents();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }

        public void InitBtnEvents()
        {
            component.close_btn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
        }

        /// <summary>
        /// The data value itself is never read; any non-null data triggers a reload with the
        /// current prize level.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                Level = ManagedSingleton<GuildPracticeData>.Ins.GetPersonPrizeLevel();
                LoadView();
            }
        }

        private void LoadView()
        {
            // There must be at least one personal prize row, since tempList[0] is read below.
            var tempList = ManagedSingleton<GuildPracticeData>.Ins.PersonalPrizeList.Values.ToList();

            // Hides every icon first so that no icon from an earlier load stays visible.
            foreach (var img in images)
            {
                GameObjectUtil.SetActive(img, false);
            }
            int index = 0;
            // Items fill the icons first, then currencies, stopping when the pool runs out. Each
            // icon opens the item tip for its own id.
            if (tempList[0].PRIZE_ItemStruct != null)
            {
                foreach (var pair in tempList[0].PRIZE_ItemStruct)
                {
                    if (images.Count <= index)
                    {
                        break;
                    }
                    GameObjectUtil.SetActive(images[index], true);
                    LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(pair.Key).icon, images[index], null);
                    images[index].GetComponent<S3Button>().OnClickEvent = () => OnOpenItemPop(pair.Key);
                    index++;
                }
            }
            if (tempList[0].PRIZE_CurrencyStruct != null)
            {
                foreach (var pair in tempList[0].PRIZE_CurrencyStruct)
                {
                    if (images.Count <= index)
                    {
                        break;
                    }
                    GameObjectUtil.SetActive(images[index], true);
                    LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(pair.Key).icon, images[index], null);
                    images[index].GetComponent<S3Button>().OnClickEvent = () => OnOpenItemPop(pair.Key);
                    index++;
                }
            }

            // Level is 1-based and the list index is 0-based, so level 1 lands on row 0.
            rewardScroll.OnlySetData(tempList, Level - 1, Alignment.Top);
        }

        private void OnOpenItemPop(int prizeId)
        {
            TipsUtils.OpenCommonItemPop(prizeId);
        }
    }
}
