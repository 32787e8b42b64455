/*
 * Drives the function-preview popup. It shows the entry that currently needs attention, meaning
 * the first one that is unlocked but unclaimed, or else locked, along with its artwork, its
 * description and a row of reward icons. It refreshes whenever it is shown and whenever a
 * prize-claimed event fires. Reward slots are pooled clones of a template item and are reused
 * across refreshes. Clicking a slot either explains why it cannot be claimed or sends a claim
 * request to the server. Hiding the window asks FunctionPreviewData whether every reward has been
 * claimed, so the system can close.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.Socket;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace HotUpdate.Play
{
    public class FunctionPreviewWindow : DoWindow
    {
        FunctionPreviewComponent component;
        GameObject prizeItem;
        /// <summary>
        /// Pool of cloned reward slots. It only grows, and surplus slots are hidden rather than
        /// destroyed.
        /// </summary>
        List<GameObject> prizeList = new List<GameObject>();
        FunctionPreviewInfo info;
        public FunctionPreviewWindow()
        {
            LoadViewPrefab("FunctionPreview/FunctionPreview.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new FunctionPreviewComponent(Transform);
            prizeItem = component.prizeItem.gameObject;

            // Clicking the background mask closes the window.
            component.mask.OnClickEvent = Close;
        }

        protected override void OnShow()
        {
            base.OnShow();
            Refresh();
        }

        protected override void OnHide()
        {
            // Runs the close check before the base hide logic, so system 106 is shut down once
            // every reward has been claimed.
            ManagedSingleton<FunctionPreviewData>.Ins.CheckIsClose();
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.System_PrizeGet, Refresh);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.System_PrizeGet, Refresh);
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            var rect = component.popArea.GetComponent<RectTransform>();
            // Stretches the pop area from its anchored position down to 65 units above the bottom
            // of the window. For example, with a window height of 1334 and an anchored y of 200,
            // the height is 667 - 200 - 65 = 402.
            float height = RectTransform.rect.height / 2 - rect.anchoredPosition.y - 65f;
            rect.sizeDelta  = new Vector2(rect.sizeDelta.x, height);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.quit_txt.text = Singleton<Lang>.Ins.Get("点击空白区域关闭界面");
        }

        void Refresh()
        {
            // Re-reads the current entry on every refresh, so that after a claim the window moves
            // to the next entry needing attention.
            int order = ManagedSingleton<FunctionPreviewData>.Ins.GetCurRewardOrder();
            info = ManagedSingleton<FunctionPreviewData>.Ins.GetInfoByOrder(order);
            component.title_txt.text = Singleton<Lang>.Ins.DBGet(info.Db.name);
            component.tips_txt.text = Singleton<Lang>.Ins.DBGet(info.Db.desc);
            component.des_txt.text = info.GetDetailDes();
            LoadTex2d(UIAssetDefine.AtLoadFunctionPreview + info.Db.picBig, component.function_bg);
            // Hides every pooled slot first. Only the first RewardList.Count slots are then shown
            // again, so slots left from a previous entry with more rewards stay hidden.
            foreach (GameObject prize in prizeList)
            {
                GameObjectUtil.SetActive(prize, false);
            }
            for (int i = 0; i < info.RewardList.Count; i++)
            {
                // Clones the template only when the pool is too short, so the pool ends up as
                // large as the longest reward list shown so far.
                if (prizeList.Count <= i)
                {
                    GameObject go = Object.Instantiate(component.prizeItem.gameObject, component.prize_list.transform);
                    prizeList.Add(go);
                }

                prizeList[i].transform.SetParent(component.prize_list.transform);
                GameObjectUtil.SetActive(prizeList[i], true);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(info.RewardList[i].ItemBaseDB.quality),
                    prizeList[i].transform.GetComponent<Image>());
                LoadTex2d(UIAssetDefine.AtLoadItem + info.RewardList[i].ItemBaseDB.icon,
                    prizeList[i].transform.Find("PrizeIcon").GetComponent<Image>());
                prizeList[i].transform.Find("PrizeNum").GetComponent<Text>().text = info.RewardList[i].GetNumStr();
                // The red-dot marker shows and the dim mask hides only while the feature is
                // unlocked and unclaimed. Locked and already claimed entries are both dimmed.
                if (info.IsOpend && !info.IsReward)
                {
                    GameObjectUtil.SetActive(prizeList[i].transform.Find("Mask"), false);
                    GameObjectUtil.SetActive(prizeList[i].transform.Find("HD"), true);
                }
                else
                {
                    GameObjectUtil.SetActive(prizeList[i].transform.Find("Mask"), true);
                    GameObjectUtil.SetActive(prizeList[i].transform.Find("HD"), false);
                }

                GameObjectUtil.SetActive(prizeList[i].transform.Find("Get"), info.IsReward);
                // Copies the loop index so each slot's closure keeps its own value instead of
                // sharing the loop variable.
                int j = i;
                prizeList[i].transform.GetComponent<S3Button>().OnClickEvent = () => OnGetReward(j);
            }
        }

        void OnGetReward(int index)
        {
            // A locked reward shows a tip and then the item's detail popup, so the player can
            // still inspect it.
            if (info == null || !info.IsOpend)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("当前功能奖励未解锁，无法领取"));
                TipsUtils.OpenCommonItemPop(info.RewardList[index].Id);
                return;
            }
            if (info.IsReward)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("当前奖励已领取，请勿重复领取"));
                return;
            }

            // Sends only the claim request. Local state updates later through the prize-claimed
            // event that Refresh listens to.
            BaseRequester<SystemOpenRequester>.Ins.SystemPrizeGet(info.Id);
        }
    }
}
