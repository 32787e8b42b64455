/*
 * Runs the panel for a fish-hunting mini-game played against one opponent. Awake resolves services
 * and finds child widgets by fixed paths, then Start subscribes to events and shows the current
 * opponent's name and head. The hunt button settles the shot through AquariumShooterFishManager,
 * renders a copy of the target fish into a RenderTexture and waits for the shooter animations.
 * SetData and ShowMoney then fill in and count up the settlement reward. shooterFishAct is never
 * assigned in this class, and OnClickAni dereferences it, so it has to be set before the hunt
 * button is pressed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cfg;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using game;
using GameCore;
using MoreMountains.NiceVibrations;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class EventFishHuntingPanel : MonoBehaviour
{
    private Tables _tables;
    Head head;
    Button switchbtn;
    GameObject exchange;
    GameObject title;
    Button btn_aim;
    TMP_Text text_name;
    GameObject fish_info;
    Image tag_fish;
    TMP_Text text_fish_name;
    GameObject mutated;
    GameObject mutated_settlement;

    GameObject root_settlement;
    GameObject kill;
    GameObject hurt;
    Button btn_close;

    Transform fishIconRT;
    RawImage rawImage;
    RenderTexture rt;
    GameObject fishGo;
    Camera rtCamera;
    Transform avatarCapture;
    Transform avatarEscape;

    /// <summary>
    /// Applied to rtCamera each time ShowFish runs.
    /// </summary>
    private int fieldOfView = 60;

    /// <summary>
    /// Added to the tank Z coordinate in ShowFish, so a TankPosition of (1, 2, 3) becomes (1, 2,
    /// 23) before the anchor's own offset is added.
    /// </summary>
    private int fishPosZ = 20;

    SmallGameData smallGameData;

    /// <summary>
    /// Holds the event subscriptions made in Start. OnDisable disposes it and sets it to null.
    /// </summary>
    protected CompositeDisposable disposables = new CompositeDisposable();
    private string playFabId;

    private OpponentItemData opponentItemData;

    private bool isClick;

    private void Awake()
    {
        // Read once here and passed to every RobFishRequest, so later changes in PlayerData are
        // not seen by this panel.
        multiple = GContext.container.Resolve<PlayerData>().GetMagnification();
        AM = GContext.container.Resolve<AquariumShooterFishManager>();
        smallGameData = GContext.container.Resolve<SmallGameData>();
        _tables = GContext.container.Resolve<Tables>();
        // Every lookup uses a fixed hierarchy path. If a child is renamed, Find returns null and
        // the GetComponent call after it throws.
        text_name = transform.Find("root/title/bg/text_name").GetComponent<TMP_Text>();
        head = transform.Find("root/title/btn_head").GetComponent<Head>();
        switchbtn = transform.Find("root/switch/btn_switch/btn_green").GetComponent<Button>();
        exchange = transform.Find("root/switch").gameObject;
        title = transform.Find("root/title").gameObject;
        btn_aim = transform.Find("root/btn_hunt").GetComponent<Button>();
        kill = transform.Find("root/root_settlement/kill").gameObject;
        hurt = transform.Find("root/root_settlement/hurt").gameObject;
        root_settlement = transform.Find("root/root_settlement").gameObject;
        btn_close = transform.Find("root/root_settlement/btn_play/btn_green").GetComponent<Button>();

        fish_info = transform.Find("root/title/fish_info").gameObject;
        tag_fish = transform.Find("root/title/fish_info/text_name/tag_fish").GetComponent<Image>();
        text_fish_name = transform.Find("root/title/fish_info/text_name").GetComponent<TMP_Text>();
        mutated = transform.Find("root/title/fish_info/mutated").gameObject;
        mutated_settlement = transform.Find("root/root_settlement/photo/mutated").gameObject;

        // This child holds the render camera and the two anchors, avatarCapture and avatarEscape,
        // that ShowFish chooses between.
        fishIconRT = transform.Find("root/root_settlement/photo/mask_bg2/icon_fish");
        avatarCapture = fishIconRT.Find("avatarCapture");
        avatarEscape = fishIconRT.Find("avatarEscape");
        rtCamera = fishIconRT.Find("Camera").GetComponent<Camera>();
        rawImage = transform.Find("root/root_settlement/photo/mask_bg2/RawImage").GetComponent<RawImage>();

        text_num = transform.Find("root/root_settlement/photo/reward/text_num").GetComponent<TMP_Text>();
        text_num_buff = transform.Find("root/root_settlement/photo/reward/text_num/text_num_buff").GetComponent<TMP_Text>();
        fx_ui_eventbankheistreward_money_01 = transform.Find("root/root_settlement/particle/fx_ui_eventbankheistreward_money_01").gameObject;
        btn_close = transform.Find("root/root_settlement/btn_play/btn_green").GetComponent<Button>();

        bg_extra = transform.Find("root/root_settlement/photo/bonus").gameObject;
        reward_extra = transform.Find("root/root_settlement/photo/bonus/reward").GetComponent<RewardItemNew>();
        tag_fish_settlement = transform.Find("root/root_settlement/photo/icon_rate").GetComponent<Image>();
        text_fish_name_settlement = transform.Find("root/root_settlement/photo/text_name").GetComponent<TMP_Text>();
    }

    void Start()
    {
        GContext.OnEvent<ChangeSmallGameTargetEvent>().Subscribe(ChangeSmallGameTarget).AddTo(disposables);
        // These start from smallGameData and are replaced by ChangeSmallGameTarget, so Awake must
        // have resolved smallGameData first.
        opponentItemData = smallGameData.opponentData;
        playFabId = smallGameData.opponentData.playFabID;
        // The lambda reads the playFabId field on every event, so the filter follows opponent
        // switches.
        GContext.OnEvent<GetClubPlayInfoEvent>().Where(x => x.id == playFabId).Subscribe(SetAvatar).AddTo(disposables);
        var play = GContext.container.Resolve<IUserService>().GetPlayInfo(playFabId);
        // SetAvatar ignores a null result. The subscription above fills in the name and head when
        // a matching event arrives.
        SetAvatar(play);
        if (GContext.container.Resolve<LeadboardData>().IsOpenleaderboard)
            switchbtn.onClick.AddListener(OnClickHead);
        else
        {
            exchange.SetActive(false);
            switchbtn.enabled = false;
        }
        btn_aim.onClick.AddListener(OnClickAni);
        btn_close.onClick.AddListener(OnClickClose);

        Debug.Log($"target_source Start isRobot: {opponentItemData.isRobot}  target_group: {opponentItemData.target_group} target_source {opponentItemData.target_source}");
    }

    void OnClickClose()
    {
        GContext.Publish(new UnloadActToNextAct("FishingAct"));
    }

    /// <summary>
    /// 捕捉按钮
    /// </summary> 
    private async void OnClickAni()
    {
        isClick = true;
        // Takes the fish currently aimed at. A null result only shows a toast, and the panel stays
        // as it was.
        fishMovement = shooterFishAct.Target();
        if (fishMovement != null)
        {
            // The request settles the shot synchronously: glod says whether the fish was caught,
            // and the returned amount, cast to int, is the reward that SetData counts up to.
            float feedException = AM.RobFishRequest(changeTargetCount, multiple, playFabId, fishMovement.index, fishMovement.groupId, opponentItemData, out var glod, out int addRankCount);
            // Starts the shooter's shot with the outcome, before the hunt UI is hidden.
            shooterFishAct.OnShoot(glod);
            title.SetActive(false);
            exchange.SetActive(false);
            btn_aim.gameObject.SetActive(false);
            // Removes the opponent popup, which may be open from OnClickHead, so it cannot cover
            // the result.
            UIManager.Instance.DestroyUI(UITypes.EventBankHeistOpponentPopupPanel, 0);
            ShowFish(glod);
            await Awaiters.Seconds(shooterFishAct.ShootTime);
            //播开枪动画, 等待动画播放完再走
            tag_fish_settlement.sprite = tag_fish.sprite;
            text_fish_name_settlement.text = text_fish_name.text;
            // A fish is shown as mutated when its index is below slotData.mutants. For example,
            // mutants = 2 marks indexes 0 and 1. ChangeTarget uses the same rule.
            mutated_settlement.SetActive(fishMovement.index < fishMovement.slotData.mutants);

            GContext.Publish(new VibrationData(HapticTypes.MediumImpact));
            // Exactly one of hurt or kill is shown, and the money effect plays only on a catch.
            hurt.SetActive(!glod);
            kill.SetActive(glod);
            fx_ui_eventbankheistreward_money_01.SetActive(glod);
            // The settlement appears and the reward starts counting only after the shot animation
            // finishes.
            await shooterFishAct.OnShooted(glod);

            // The reward is truncated, so 12.9 becomes 12.
            SetData((int)feedException, addRankCount);
            root_settlement.SetActive(true);
            fish_info.SetActive(false);
        }
        else
            ToastPanel.Show(LocalizationMgr.GetText("UI_AquariumPanel_46"));
    }

    private async void OnClickHead()
    {
        await UIManager.Instance.ShowUI(UITypes.EventBankHeistOpponentPopupPanel);
    }

    public void ChangeTarget(FishMovement fish)
    {
        // Returns early when the same fish is set again. Passing null hides the fish info.
        if (fish != curTarget)
        {
            fish_info.SetActive(fish != null);
            curTarget = fish;
            if (curTarget != null)
            {
                Item item = _tables.TbItem.GetOrDefault(curTarget.slotData.fishItemID);
                mutated.SetActive(curTarget.slotData.mutants > curTarget.index);
                text_fish_name.text = LocalizationMgr.GetText(item.Name_l10n_key);
                // The sprite name is built from the item quality, so quality 3 gives
                // "icon_fish_rate_tag_3".
                GContext.container.Resolve<IUIService>().SetImageSprite(tag_fish, "icon_fish_rate_tag_" + item.Quality, "");
            }
        }
    }

    /// <summary>
    /// Counts successful opponent switches. The count is sent with each RobFishRequest.
    /// </summary>
    int changeTargetCount;

    private async void ChangeSmallGameTarget(ChangeSmallGameTargetEvent data)
    {
        // Disabling the button keeps a second switch from starting while this one awaits its
        // decision. It is re-enabled whatever the outcome.
        switchbtn.enabled = false;
        bool canChange = await data.ts.Task;
        if (canChange)
        {
            changeTargetCount++;
            opponentItemData = data.opponentItemData;
            playFabId = data.opponentItemData.playFabID;
            var play = GContext.container.Resolve<IUserService>().GetPlayInfo(playFabId);
            SetAvatar(play);
            // Hides the fish info because the previous target belonged to the old opponent.
            fish_info.SetActive(false);
        }
        switchbtn.enabled = true;
    }

    public void SetAvatar(PlayInfo clubPlayInfo)
    {
        if (clubPlayInfo != null)
        {
            text_name.text = LocalizationMgr.GetFormatTextValue("UI_AquariumPanel_29", clubPlayInfo.name);
            head.SetData(clubPlayInfo.avatarUrl);
        }
    }

    private void SetAvatar(GetClubPlayInfoEvent getClubPlayInfoEvent)
    {
        // Checks the id again, so an event for a previous opponent leaves the name and head
        // unchanged.
        if (getClubPlayInfoEvent.id == playFabId)
        {
            text_name.text = LocalizationMgr.GetFormatTextValue("UI_AquariumPanel_29", getClubPlayInfoEvent.name);
            head.SetData(getClubPlayInfoEvent.avatarUrl);
        }
    }

    private void OnDisable()
    {
        // Frees the RenderTexture made by ShowFish and destroys the fish copy. Setting disposables
        // to null makes a later call skip disposal through the null-conditional.
        if (rt != null)
        {
            rt.Release();
            Destroy(rt);
            rt = null;
        }
        if (fishGo != null)
        {
            Destroy(fishGo);
        }
        rtCamera.targetTexture = null;
        disposables?.Dispose();
        disposables = null;
    }

    AquariumShooterFishManager AM;
    int multiple;

    [NonSerialized] public ShooterFishAct shooterFishAct;
    FishMovement fishMovement;
    FishMovement curTarget;

    GameObject fx_ui_eventbankheistreward_money_01;
    TMP_Text text_num;
    TMP_Text text_num_buff;
    RewardItemNew reward_extra;
    GameObject bg_extra;
    Image tag_fish_settlement;
    TMP_Text text_fish_name_settlement;

    void ShowFish(bool isRob)
    {
        if (fishMovement != null)
        {
            // Moves the render setup to world (0, 0, -30).
            fishIconRT.transform.position = Vector3.back * 30;
            RectTransform rect = rawImage.GetComponent<RectTransform>();
            // The texture matches the RawImage rect in whole pixels and has a 24-bit depth buffer.
            rt = new RenderTexture((int)rect.rect.width, (int)rect.rect.height, 24, RenderTextureFormat.ARGB32);
            rtCamera.fieldOfView = fieldOfView;
            rtCamera.enabled = true;
            var localPos = fishMovement.fishData.TankPosition;
            Vector3 originPos = new Vector3(localPos[0], localPos[1], localPos[2] + fishPosZ);
            var avatarCaptureTrans = isRob ? avatarCapture : avatarEscape;
            // The offset is written back into the anchor. For example, an anchor at (0, 0, 5) with
            // TankPosition (1, 2, 3) ends at (1, 2, 28).
            originPos += avatarCaptureTrans.localPosition;
            avatarCaptureTrans.localPosition = originPos;
            // Instantiates a copy parented to the anchor, so the fish in the tank is left
            // untouched.
            fishGo = Instantiate(fishMovement.fish.gameObject, avatarCaptureTrans);
            Fish fishCom = fishGo.GetComponent<Fish>();
            // Zeroing the animator's local position centres the model on the anchor.
            fishCom.animator.transform.localPosition = Vector3.zero;
            var localRotate = fishMovement.fishData.TankRotation;
            fishCom.transform.localRotation = Quaternion.Euler(localRotate[0], localRotate[1], localRotate[2]);
            fishCom.transform.localScale = Vector3.one * fishMovement.fishData.TankScale;
            rtCamera.targetTexture = rt;
            rawImage.texture = rt;
            // Renders one frame explicitly into the texture shown by the RawImage.
            rtCamera.Render();
        }
    }

    int add;

    private void SetData(int glod, int addRankCount)
    {
        FishingEventData fishingEventData = GContext.container.Resolve<FishingEventData>();
        
        // The bonus token row appears only when rankInit exists and addRankCount is positive. A
        // zero or negative count hides it.
        if (fishingEventData.rankInit != null && addRankCount>0)
        {
            reward_extra.SetData(new ItemData { id = fishingEventData.rankInit.TokenID, count = addRankCount }, true, false, false);
            // Stores the bonus row's world position in SmallGameData.
            GContext.container.Resolve<SmallGameData>().image_extra_pos = bg_extra.transform.position;
            bg_extra.SetActive(true);
        }
        else
        {
            bg_extra.SetActive(false);
        }
        this.add = glod;
        // Publishes the reward with the fixed id 1002 before the on-screen count begins.
        GContext.Publish(new TargetAddData(1002, 0, add, true));
        StartCoroutine(ShowMoney());
    }

    IEnumerator ShowMoney()
    {
        text_num.text = "";
        text_num_buff.text = "";
        // When the weekly buff's CashBonus exceeds 0.001, the two text colours are swapped. A zero
        // or missing buff keeps the default colours.
        SuperHunt cfg = GContext.container.Resolve<BuffDataCenter>().GetWeelyBuffTimeData<SuperHunt>(true);
        float buffBf = 0;
        if (cfg != null)
        {
            buffBf = cfg.CashBonus;
        }

        if (buffBf>0.001f)
        {
            text_num.color = Color.black;
            text_num_buff.color = Color.white;
        }
        yield return new WaitForSeconds(1.2f);
        int gold = 0;
        // Tweens an int from 0 to add over one second, writing the formatted value to both texts
        // on each update. The coroutine ends once the tween is started, and the tween runs on its
        // own.
        DOTween.To(() => gold, x => gold = x, add, 1f)
            .OnUpdate(() =>
            {
                text_num.text = ConvertTools.GetNumberString2(gold);
                text_num_buff.text = text_num.text;
            });
    }
}
