/*
 * Plays the reward popup for completing one album, filled from the TbAlbum row for the given id.
 * Show sets up the views in the same way as the all-albums popup and starts ShowReward. ShowReward
 * collects each item in turn and then closes. Show may be called again on the same panel. It
 * resets closed and bumps shown, so only the newest sequence keeps running.
 */
using System.Collections.Generic;
using cfg;
using DG.Tweening;
using game;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

    public class RewardAlbumComplete : MonoBehaviour
    {
        public Button btnClose;
        
        public Transform reward_group;

        public List<ItemData> itemDatas = new List<ItemData>();
        
        public AlbumAttribute albumAttribute;

        private List<RewardItemNew> items;

        private bool closed;

        // Counts the Show calls, so a sequence left from an earlier Show stops once a newer one
        // has started.
        private int shown;

        void Awake()
        {
            btnClose = transform.Find("btn_close").GetComponent<Button>();
            reward_group = transform.Find("reward_group");
            albumAttribute = transform.Find("album").GetComponent<AlbumAttribute>();
        }

        void Start()
        {
            btnClose.onClick.AddListener(OnClickClose); //关闭
        }

        void OnClickClose()
        {
            // When the user's click and the automatic close both arrive, Destroy is published only
            // once.
            if (closed) return;
            closed = true;
            GContext.Publish(new ShowData(RewardType.Destroy));
        }


        public void Show(int id, List<RewardItemNew> rewardItems)
        {
           
            items = rewardItems;
            // Cleared here so a panel that was already closed can be shown again.
            closed = false;
            shown++;
            
            GContext.Publish(new VibrationData(HapticTypes.LightImpact));
            
            // A missing album row leaves the album view as it was.
            var book = GContext.container.Resolve<Tables>().TbAlbum.GetOrDefault(id);
            if (book != null)
            {
                albumAttribute.Init(book);
            }
            
            int count = items.Count;
            for (int i = 0; i < count; i++)
            {
                items[i].gameObject.SetActive(false);
            }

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
            // The sequence captures the count at its start. If Show is called again, shown moves
            // from 1 to 2, and the older sequence, holding 1, returns at its next check.
            var show = shown;
            await Awaiters.Seconds(2);
            if (closed || show != shown) return;

            for (int i = 0; i < itemDatas.Count; i++)
            {
                await items[i].PlayClose();
                if (closed || show != shown) return;
                await items[i].ParticleAttractor(false);
                if (closed || show != shown) return;
            }

            await Awaiters.Seconds(0.4f);
            if (closed || show != shown) return;

            // When the sequence runs to its end, the popup closes itself through the same path as
            // a click.
            OnClickClose();
        }
    }
