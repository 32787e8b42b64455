/*
 * Shows each fish in AquariumManager.sellList one at a time, with its 3D model, name, quality tag
 * and cash, and animates the gold counter up as coin particles fly to it. Awake snapshots energy,
 * gold and diamonds and subtracts the listed cash from gold, so the counter starts below the
 * post-sale total. InitData then builds the render texture and shows the first fish, and each Next
 * click shows the following one. Gold rises only through ResAddEvent, published from
 * ParticleAttractor, which NumPlay turns into GoldAddAnim for the current fish's cash.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using System;

using IngameDebugConsole;
using DG.Tweening;
using GameCore;
using Game;
using TMPro;
using UnityEngine;
using Coffee.UIExtensions;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using UniRx;

public class AquariumReportPopupPanel : MonoBehaviour
{
    public Button btn_next;
    public GameObject receive;
    public GameObject photo;
    public TMP_Text text_gold;
    public TMP_Text text_energy;
    public TMP_Text txt_diamond;
    public TMP_Text text_num;
    public GameObject[] _lights;
    public Transform reward_show;

    public RawImage icon;
    public Image tag_fish;
    public TMP_Text text_fish_name;

    //鱼模型
    public Transform fishIconRT;
    public RawImage rawImage;
    private RenderTexture rt;
    private int fieldOfView = 60;
    private Camera rtCamera;
    private Transform avatarCapture;

    public GameObject mutated;
    private List<AquariumSlotData> aquariumSlotDatas;
    private AquariumSlotData curData;

    /// <summary>
    /// Index of the next entry to show; SetData advances it, so while the first item is on screen
    /// it is already 1.
    /// </summary>
    private int curIndex;//表示当前是第几个item
    private int allCount;//item总数
    private int Energy;
    private int curDiamond;
    private ulong Gold;

    /// <summary>
    /// isClose marks that the current item's animations are done; isClickClose records a Next click
    /// on the last item that came too early, so SetData closes the panel once that item finishes.
    /// </summary>
    private bool isClose;
    private bool isClickClose;
    private IDisposable disposable;
    /// <summary>
    /// Cleared in OnDisable; the async reward sequence checks it after each wait and stops once the
    /// panel is gone.
    /// </summary>
    private bool isEnable = true;

    Tables _tables;
    Item item;

    //鱼求相对于模型的位置
    private int fishPosZ = 20;
    //动画间隔时间
    public float showTime = 0.3f;

    AquariumManager AM;


    private Vector3 startPosition;
    FishingAquariumAct aquariumAct;
    private Item fishItem;

    private void Awake()
    {
        _tables = GContext.container.Resolve<Tables>();
        item = _tables.TbItem.GetOrDefault(1002);

        AM = GContext.container.Resolve<AquariumManager>();
        aquariumSlotDatas = AM.sellList;
        Energy = (int)GContext.container.Resolve<PlayerData>().Energy;
        Gold = (ulong)GContext.container.Resolve<PlayerData>().gold;
        curDiamond = (int)GContext.container.Resolve<PlayerData>().diamond;
        ShowItemCount();
        text_energy.text = ConvertTools.GetNumberString2(Energy);
        text_gold.text = ConvertTools.GetNumberString2(Gold);
        txt_diamond.text = ConvertTools.GetNumberString2(curDiamond);

        allCount = aquariumSlotDatas.Count;

        avatarCapture = fishIconRT.Find("avatarCapture");
        rtCamera = fishIconRT.Find("Camera").GetComponent<Camera>();
        startPosition = avatarCapture.localPosition;

        curIndex = 0;

        // Every ResAddEvent reaches NumPlay, which reacts only to item 1002; OnDisable disposes
        // this subscription.
        disposable = GContext.OnEvent<ResAddEvent>().Subscribe(x =>
        {
            NumPlay(x.id);
        });
    }

    public void InitData(FishingAquariumAct aquariumAct)
    {
        this.aquariumAct = aquariumAct;
        SetRT();
        SetData();
    }

    private void SetRT()
    {
        // Moves the model rig to z = -30 in world space; the camera then renders it into a texture
        // sized to the RawImage, which rawImage displays.
        fishIconRT.transform.position = Vector3.back * 30;
        RectTransform rawT = rawImage.GetComponent<RectTransform>();
        rt = new RenderTexture((int)rawT.rect.width, (int)rawT.rect.height, 24, RenderTextureFormat.ARGB32);
        rtCamera.fieldOfView = fieldOfView;
        rtCamera.enabled = true;
        rtCamera.targetTexture = rt;
        rawImage.texture = rt;
        rtCamera.Render();
    }

    void Start()
    {
        btn_next.onClick.AddListener(OnClickNext);
    }

    /// <summary>
    /// Loads the current fish under avatarCapture and places it at the table's TankPosition, pushed
    /// fishPosZ further in z and offset from the capture's original position; assigning the
    /// position before adding keeps offsets from piling up across fish.
    /// </summary>
    async void ShowFish()
    {
        var obj = await aquariumAct.LoadFish(curData.index, avatarCapture);
        if (obj != null)
        {
           var list =  _tables.TbFishData.GetOrDefault(fishItem.RedirectID).TankPosition;
            var vec = new Vector3(list[0], list[1], list[2] + fishPosZ);
            avatarCapture.localPosition = vec;
            avatarCapture.localPosition += startPosition;
        }
    }

    private async void SetData()
    {
        isClose = false;
        isClickClose = false;

        curData = aquariumSlotDatas[curIndex];
        mutated.SetActive(curData.mutants > 0);
        photo.SetActive(false);

        fishItem = _tables.TbItem.GetOrDefault(curData.fishItemID);
        ShowFish();

        photo.SetActive(true);
        text_fish_name.text = LocalizationMgr.GetText(fishItem.Name_l10n_key);
        GContext.container.Resolve<IUIService>().SetImageSprite(tag_fish, "icon_fish_rate_tag_" + fishItem.Quality);

        //声效
        var index = curIndex % 4 + 1;
        GContext.Publish(new EventUISound($"audio_ui_getreward_{index}"));

        float cash = curData.allCash;

        var showData = GContext.container.Resolve<Tables>().TbItemShow.GetOrDefault(1002);
        int show = 1;

        // Picks the light tier from cash divided by the coin multiplier by checking thresholds
        // from the top; the tier is one past the highest threshold exceeded. E.g. thresholds 100,
        // 1000, 10000 and cash 5000 give tier 2, and cash of 100 or less gives 0. Without show
        // data the tier stays 1, and any tier is clamped to the last light.
        if (showData != null)
        {
            show = 0;

            cash /= GContext.container.Resolve<PlayerItemData>().ExtraCoinMag();
            for (int i = showData.Count.Count - 1; i >= 0; i--)
            {
                if (cash > showData.Count[i])
                {
                    show = i + 1;
                    break;
                }
            }
        }

        if (show >= _lights.Length)
        {
            show = _lights.Length - 1;
        }

        for (int i = 0; i < _lights.Length; i++)
        {
            _lights[i].SetActive(i == show);
        }

        curIndex++;

        // Turning receive off and on again fires its disable and enable, restarting whatever it
        // plays on enable for each new item.
        receive.SetActive(false);
        receive.SetActive(true);

        //数量增加动画
        var progress = 0f;
        int addCash = curData.cash;
        // Stops the previous item's count tween so that two tweens never write text_num at once.
        DG.Tweening.DOTween.Kill("AddCash");

        //等待动画
        await Awaiters.Seconds(showTime);

        // After showTime, counts text_num from 0 up to this item's cash over 0.8 s.
        DOTween.To(() => progress, (x) => progress = x, 1, 0.8f).OnUpdate(delegate ()
        {
            text_num.text = ConvertTools.GetNumberString2((int)(addCash * progress));
        }).SetId("AddCash");

        await Awaiters.Seconds(0.5f);
        await ParticleAttractor(cash);

        // Only now may Next close the panel; a Next pressed earlier on the last item closes it
        // here.
        isClose = true;

        if (isClickClose)
        {
            Close();
        }
    }

    /// <summary>
    /// Plays the coin effect, using the 02 variant for quality above 3, and triggers the gold rise.
    /// If that effect child is missing, ResAddEvent is published at once so the gold still rises.
    /// </summary>
    public async Task ParticleAttractor(float showCount)
    {
        string rewardAniName = "fx_ui_reward_common_money_01";

        if (fishItem.Quality > 3)
        {
            rewardAniName = "fx_ui_reward_common_money_02";
        }

        var obj = reward_show.Find(rewardAniName);
        if (obj == null)
        {
            GContext.Publish(new ResAddEvent(item.ID, item.Type, item.SubType));
            return;
        }
        var clone = Instantiate(obj.gameObject, reward_show);
        var playerParticle = clone.transform.Find("Scale/quan03").GetComponent<ParticleSystem>();
        if (playerParticle != null)
        {
            reward_show.gameObject.SetActive(true);
            var data = new ParticleAttractorData()
            {
                Type = item.Type,
                SubType = item.SubType,
                Priority = -1
            };
            //Publish ，吸附粒子到 对应位置
            GContext.Publish(data);
            // Listeners fill in Priority and the attractor center; if Priority is still -1, nobody
            // took the request, the clone is destroyed, and no ResAddEvent is published on this
            // path.
            if (data.Priority > -1)
            {
                if (data.uIParticleAttractorCenter != null)
                {
                    var render = playerParticle.GetComponent<ParticleSystemRenderer>();
                    var texture = icon.texture;
                    var UIParticleAttractorCenter = data.uIParticleAttractorCenter;

                    //将粒子吸附到 UIParticleAttractorCenter
                    var target = UIParticleAttractorCenter.GetUIParticleAttractor();
                    // Takes over the attractor: whatever particle system it held is cleared and
                    // detached before this clone's system is attached.
                    if (target != null)
                    {
                        target.Clear();
                        target.particleSystem = null;
                    }
                    var value = texture;

                    if (!isEnable)
                    {
                        return;
                    }

                    render.material.SetTexture("_TextureSample0", value);
                    playerParticle.Clear();
                    var main = playerParticle.main;
                    var num = main.maxParticles;

                    // Caps the particle count at the shown cash, e.g. cash 30 with maxParticles 50
                    // gives 30 particles; larger amounts keep the prefab's maximum.
                    if (showCount < num)
                    {
                        num = (int)showCount;
                        main.maxParticles = num;
                    }

                    clone.SetActive(true);
                    if (target != null)
                    {
                        target.particleSystem = playerParticle;
                        target.enabled = true;
                    }

                    await Awaiters.Seconds(0.2f);

                    //等待动画表现
                    if (!isEnable)
                    {
                        return;
                    }

                    // Gold is added 0.2 s after the particles start, and GoldAddAnim then waits
                    // another 0.5 s before counting.
                    GContext.Publish(new ResAddEvent(item.ID, item.Type, item.SubType));

                    //数量增加后继续等待
                    await Awaiters.Seconds(1.8f);

                    if (!isEnable)
                    {
                        return;
                    }

                    if (target != null)
                    {
                        // Releases the attractor only if no other effect attached its own system
                        // during the 1.8 s wait.
                        if (target.particleSystem == playerParticle)
                        {
                            target.Clear();
                            target.enabled = false;
                            target = null;
                        }
                    }
                    target = null;
                }
            }
        }
        Destroy(clone);
    }

    private void NumPlay(int id)
    {
        if (id != 1002)
        {
            return;
        }

        GoldAddAnim(curData.cash);
    }

    /// <summary>
    /// Counts Gold up from its current value by add over 0.4 s after a 0.5 s delay; because the
    /// previous tween is killed first, a new rise starts from wherever Gold had reached.
    /// </summary>
    void GoldAddAnim(float add)
    {
        DG.Tweening.DOTween.Kill("text_gold");

        text_gold.text = ConvertTools.GetNumberString2(Gold);

        var progress = 0f;
        var glod = Gold;

        DOTween.To(() => progress, (x) => progress = x, 1, 0.4f).OnUpdate(delegate ()
        {
            Gold = glod + (ulong)(add * progress);
            text_gold.text = ConvertTools.GetNumberString2(Gold);
        }).SetDelay(0.5f).SetId("text_gold");
    }

    /// <summary>
    /// Takes each listed cash off the Gold snapshot and skips any amount not below the remaining
    /// gold, so the unsigned value cannot wrap, e.g. 500 with 200 and 400 gives 300.
    /// </summary>
    private void ShowItemCount()
    {
        if (aquariumSlotDatas != null)
        {
            for (int i = 0; i < aquariumSlotDatas.Count; i++)
            {
                ulong addsold = (ulong)aquariumSlotDatas[i].cash;

                if (Gold > addsold)
                {
                    Gold -= addsold;
                }
            }
        }
    }

    private void Close()
    {
        isClickClose = false;
        isClose = false;
        receive.SetActive(false);

        GameCore.UIManager.Instance.DestroyUI(UITypes.AquariumReportPopupPanel);

        // Back at home, the aquarium act is told to enter the map scene after the panel is
        // destroyed.
        if (AM.data.isHome)
        {
            FishingAquariumAct.eventAggregator.Publish(new AquariumEnterMapScene());
        }
    }

    private void OnClickNext()
    {
        // Once every item is shown, closes now if the last one has finished, or else leaves
        // SetData to close when it does.
        if (curIndex >= allCount)
        {
            receive.SetActive(false);
            if (isClose)
            {
                Close();
            }
            else
            {
                isClickClose = true;
            }
        }
        else
        {
            SetData();
        }
    }

    private void OnDisable()
    {
        // Stops the pending reward sequence, drops the event subscription and frees the render
        // texture.
        isEnable = false;

        disposable?.Dispose();
        disposable = null;
        rtCamera.targetTexture = null;
        if (rt != null)
        {
            rt.Release();
            Destroy(rt);
            rt = null;
        }
    }
}
