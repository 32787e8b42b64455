/*
 * Shows a short popup with the active item's icon, flies that icon onto a gift button, then closes
 * and opens the matching gift popup. Awake subscribes to GetGiftBtnPosEvent and picks which icon
 * branch to show. Start begins a 2.7 s timer in Close, which destroys the panel and opens the
 * bargain popup for subtype 21 or the piggy-bank popup for subtype 22.
 */
using System;
using asap.core;
using cfg;
using DG.Tweening;
using GameCore;
using UniRx;
using UnityEngine;
using UnityEngine.UI;


    public class HomeGiftButtonPopupPanel : MonoBehaviour
    {
        private Image icon_buff;
        private IDisposable disposable;
        private Item item;
        private Transform root;

        private void Awake()
        {
            // Default icon, used when the item is missing or its icon path names no child.
            icon_buff = transform.Find("icon_pig/root/icon_buff").GetComponent<Image>();

            disposable = GContext.OnEvent<GetGiftBtnPosEvent>()
                .Subscribe(GetBuffPosEvent);
            
            //显示图片
            var fish = GContext.container.Resolve<FishingEventData>();
            var val = fish.curActivateItemId;

            var tb = GContext.container.Resolve<Tables>();
            item = tb.TbItem.GetOrDefault(val);
            if (item != null)
            {
                var iconPath = item.Icon;

                // Subtypes 21 and 22 swap in the event's active image, but only while that event
                // is within its time.
                if (item.SubType == 21)
                {
                    var pack = GContext.container.Resolve<BargainPackData>();
                    if (pack.IsWithinEventTime)
                    {
                        iconPath = pack.ActiveItemImg;
                    }
                }
                else if (item.SubType == 22)
                {
                    var piggyBankPackData = GContext.container.Resolve<PiggyBankPackData>();
                    if (piggyBankPackData.IsWithinEventTime)
                    {
                        iconPath = piggyBankPackData.ActiveItemImg;
                    }
                }

                // The icon path is looked up as a child path under this panel, and the matching
                // branch is shown.
                root = transform.Find(iconPath);
                if (root != null)
                {
                    root.gameObject.SetActive(true);
                    icon_buff = root.Find("root/icon_buff").GetComponent<Image>();
                }
            }
        }


        void GetBuffPosEvent(GetGiftBtnPosEvent getBuffPosEvent)
        {
            // Moves to the button's world position and resizes to a square of the button's icon
            // width, both over 0.66 s.
            icon_buff.transform.DOMove(getBuffPosEvent.Pos, 0.66f);
            icon_buff.rectTransform.DOSizeDelta(new Vector2(getBuffPosEvent.width, getBuffPosEvent.width), 0.66f);
        }

        void Start()
        {
            Close();
        }

        async void Close()
        {
            await Awaiters.Seconds(2.7f);
            UIManager.Instance.DestroyUI(UITypes.HomeGiftButtonPopupPanel);
            if (item != null)
            {
                // Any other subtype, or a null item, opens no follow-up popup.
                switch (item.SubType)
                {
                    case 21:
                        await UIManager.Instance.ShowUI(UITypes.GiftBargainPopupPanel);
                        break;
                    case 22:
                        await UIManager.Instance.ShowUI(UITypes.GiftPiggyBankPopupPanel);
                        break;
                    default:
                        break;
                }
            }
        }

        private void OnDisable()
        {
            // Unsubscribes on disable so later button events don't move this icon.
            disposable?.Dispose();
            disposable = null;
        }
    }
