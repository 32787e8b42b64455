/*
 * Plays the aquarium cloud transition overlay. The intro and outro animations are chosen from
 * FishingAquariumAct.CloudType, and the overlay shows the map stored in local aquarium data. Awake
 * subscribes to EndTransition, starts the intro coroutine and fills in the map image, name and
 * fish level. When EndTransition arrives, the outro plays, the looping gear sound is released, and
 * the panel destroys itself once the outro's duration has passed. The subscription also acts as an
 * alive flag: after it is disposed, by End or OnDisable, the intro skips its loop animation and a
 * late audio load is released instead of played.
 */
using cfg;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using UnityEngine.UI;
using DG.Tweening.Plugins;
using TMPro;
using asap;
using asap.core;
using UnityEngine.AddressableAssets;
using Newtonsoft.Json;
using GameCore;


namespace HotUpdate
{
    public class AquariumCloudPanel : MonoBehaviour
    {
        private Animation ani;
        private IDisposable disposable;
        private Image image_map;
        private TMP_Text text_map;
        private TMP_Text text_level;
        private AquariumManagerData data;
        private int type;
        private AudioClip doorvault_gear;
        private Sound sound_doorvault_gear;

        private void Awake()
        {
            ani = GetComponent<Animation>();
            // A non-null subscription means the transition has not ended yet. OnStart and
            // PlayRodAudio both check it.
            disposable = GContext.OnEvent<EndTransition>().Subscribe(EndTransition);
            image_map = transform.Find("RandomMapPanel/Item/img_map").GetComponent<Image>();
            text_map = transform.Find("RandomMapPanel/result/text_map").GetComponent<TMP_Text>();
            text_level = transform.Find("RandomMapPanel/result/fishcard/text_level").GetComponent<TMP_Text>();
            // CloudType is read once here, so a later change to it does not affect this panel's
            // animations.
            type = FishingAquariumAct.CloudType;

            StartCoroutine(OnStart());

            Synchrodata();
        }

        private void Synchrodata()
        {
            // If no data is stored under this key, or it does not deserialize, the image and texts
            // keep their prefab values.
            var jsonData = PlayFabMgr.Instance.GetLocalData("AquariumEventDataKey");
            if (!string.IsNullOrEmpty(jsonData))
            {
                data = JsonConvert.DeserializeObject<AquariumManagerData>(jsonData);
                if (data != null)
                {
                    var mapData = GContext.container.Resolve<Tables>().TbMapData.DataMap[data.mapId];
                    GContext.container.Resolve<IUIService>().SetImageSprite(image_map, mapData.Bg);
                    text_map.text = LocalizationMgr.GetText(mapData.Name_l10n_key);
                    var str = LocalizationMgr.GetText("UI_FishingMapPanel_101006");
                    var level = GContext.container.Resolve<PlayerFishData>().GetFishLevelByMap(data.mapId);
                    // The fish level for the stored map is appended straight after the localized
                    // prefix.
                    text_level.text = str + level.ToString(); 
                }
            }
        }

        private IEnumerator OnStart()
        {
            string animationName = "aquarium_cloud_in_2";
            float animationTime = 0.75f;

            // Type 2 uses the slower in_3 intro of 1.25 s. Every other type uses in_2 with 0.75 s.
            if (type == 2)
            {
                animationName = "aquarium_cloud_in_3";
                animationTime = 1.25f;
            }

            if (disposable != null) ani.Play(animationName);
            yield return new WaitForSeconds(animationTime);
            PlayRodAudio("audio_ui_aquarium_doorvault_gear");
            // If EndTransition fired during the wait, the loop is skipped so it does not override
            // the outro animation.
            if (disposable != null) ani.Play("aquarium_cloud_loop_2");
        }

        /// <summary>
        /// This can be called repeatedly, because each field is nulled after it is released or
        /// returned to the pool.
        /// </summary>
        private void StopRodAudio()
        {
            if (doorvault_gear)
            {
                Addressables.Release(doorvault_gear);
                doorvault_gear = null;
            }
            if (sound_doorvault_gear)
            {
                sound_doorvault_gear.audioSource.Stop();
                sound_doorvault_gear.ReturnPool();
                sound_doorvault_gear = null;
            }
        }

        private async void PlayRodAudio(string audioName)
        {
            StopRodAudio();
            // The transition can end while this load is pending.
            var audioClip = await Addressables.LoadAssetAsync<AudioClip>(audioName).Task;
            doorvault_gear = audioClip;
            // After disposal nothing would stop a looping sound, so the loaded clip is released
            // and nothing plays.
            if (disposable == null)
            {
                if (doorvault_gear)
                {
                    Addressables.Release(doorvault_gear);
                    doorvault_gear = null;
                }
                return;
            }
            sound_doorvault_gear = GContext.container.Resolve<ISoundService>().GetNewUISound(doorvault_gear);
            sound_doorvault_gear.audioSource.Play();
            // Looping continues until StopRodAudio stops the source and returns it to the pool.
            sound_doorvault_gear.audioSource.loop = true;
        }

        public void EndTransition(EndTransition endTransition)
        {
            StartCoroutine(End());
            StopRodAudio();
        }

        private void OnDisable()
        {
            Dispose();
        }

        private IEnumerator End()
        {
            string animationName = "aquarium_cloud_out_2";
            float animationTime = 1.25f;

            // Types 1 and 5 use the shorter out_3 outro of 0.866 s. All other types, including 2,
            // use out_2 with 1.25 s.
            switch (type)
            {
                case 1:
                case 5:
                animationName = "aquarium_cloud_out_3";
                    animationTime = 0.866f;
                    break;
            }

            image_map.gameObject.SetActive(false);

            ani.Play(animationName);

            // Disposing here prevents a second EndTransition from starting End again. It also
            // marks the panel as ending for OnStart and PlayRodAudio.
            Dispose();

            yield return new WaitForSeconds(animationTime);

            // The panel is destroyed only after the outro's duration has passed, so the animation
            // can finish.
            UIManager.Instance.DestroyUI(UITypes.AquariumCloudPanel);
        }

        private void Dispose()
        {
            disposable?.Dispose();
            disposable = null;
        }

    }
}
