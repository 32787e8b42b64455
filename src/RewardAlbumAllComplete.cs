/*
 * Plays the reward popup for completing every album. Show hides all the given views. It then
 * reparents, fills and opens one view per entry in itemDatas, and starts ShowReward. ShowReward
 * waits, collects each item in turn and closes the popup. The closed flag and the destroyed-object
 * check end that async sequence early once the popup has been closed.
 */
using System.Collections.Generic;
using cfg;
using DG.Tweening;
using game;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

    public class RewardAlbumAllComplete : MonoBehaviour
    {
        public Transform reward_group;

        public List<ItemData> itemDatas = new List<ItemData>();

        public Button btnClose;

        public TMP_Text text_name;

        private List<RewardItemNew> items;

        /// <summary>
        /// Set by OnClickClose and checked after every await in ShowReward.
        /// </summary>
        private bool closed;

        void Awake()
        {
            reward_group = transform.Find("reward_group");
            text_name = transform.Find("album/text_name").GetComponent<TMP_Text>();
            btnClose = transform.Find("btn_close").GetComponent<Button>();
        }

        void Start()
        {
            btnClose.onClick.AddListener(OnClickClose); //关闭
        }


        void OnClickClose()
        {
            closed = true;
            GContext.Publish(new ShowData(RewardType.Destroy));
        }

        public void Show(List<RewardItemNew> rewardItems)
        {
            items = rewardItems;

            GContext.Publish(new VibrationData(HapticTypes.LightImpact));


            var theme = GContext.container.Resolve<AlbumData>().theme;
            if (theme != null)
            {
                text_name.text = LocalizationMgr.GetText(theme.Title_l10n_key);
            }

            // All views are hidden first. Those beyond itemDatas.Count are not touched again, so
            // they stay hidden.
            int count = items.Count;
            for (int i = 0; i < count; i++)
            {
                items[i].gameObject.SetActive(false);
            }

            // View i is paired with itemDatas[i], so rewardItems needs at least as many views as
            // itemDatas has entries. For example, 3 entries and 5 views use views 0 to 2.
            for (int i = 0; i < itemDatas.Count; i++)
            {
                items[i].transform.SetParent(reward_group);
                items[i].SetRewardPopupData(itemDatas[i]);
                items[i].PlayOpen(false);
            }

            ShowReward();
        }


        async void ShowReward()
        {
            // The rewards stay on screen for 2 seconds before collection starts.
            await Awaiters.Seconds(2);
            // `this == null` is true once Unity has destroyed this component, so the awaited steps
            // do not touch a removed panel.
            if (closed || this == null) return;

            // Each item plays its close and its attraction effect one after the other, never
            // together.
            for (int i = 0; i < itemDatas.Count; i++)
            {
                await items[i].PlayClose();
                if (closed || this == null) return;
                await items[i].ParticleAttractor(false);
                if (closed || this == null) return;
            }

            await Awaiters.Seconds(0.4f);
            if (closed || this == null) return;

            OnClickClose();
        }
    }
