/*
 * Plays an airdrop sequence during fishing. A plane flies across the scene, a pack falls to a
 * configured point, and a reward panel counts down. When the claim closes, the drop reward is
 * granted, the pack opens, and a container flies off before the fishing state is reset. InitData
 * must run before ShowAirdropModel, because every step reads the stored data and conf.
 * OnCloseClaim is where the panel path and the no-panel path meet, and ContainerDelay ends by
 * publishing the reset event and calling Dispose.
 */
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using asap.playfab.async;
using cfg;
using DG.Tweening;
using game;
using Game;
using GameCore;
using UnityEngine;
using UnityEngine.AddressableAssets;

/// <summary>
/// Holds the values passed to InitData for one airdrop run.
/// </summary>
public class AirDropData
{
    public int fishItemID; //钓到的鱼ID

    public int
        fishSubType; //钓到的鱼的FishSubType,当钓到空投类钓具的时候，如果fishSubType==4，那么需要特判使用对应鱼的背景和名字

    //需要使用Item表的FBX文件
    public AirDropFbx airDropFbx;

    //空投的预制体
    public string aridropPrefab;

    //需要使用的奖励ID
    public int aridropDropId;
}

public class AirdopCtrl : IDisposable
{
    private AirDropData airdropData;
    private FishingBehaviorConf conf;
    public TargetAddData targetAddData;
    public Vector3 targetPos;

    /// <summary>
    /// Each call replaces the stored AirDropData. conf supplies every delay, position and curve the
    /// sequence uses.
    /// </summary>
    public void InitData(AirDropFbx airDropFbx, string aridropPrefab, int aridropDropId, int fishItemId, int fishSubType,
        FishingBehaviorConf conf)
    {
        {
            airdropData = new AirDropData();
            airdropData.fishItemID = fishItemId;
            airdropData.fishSubType = fishSubType;
            airdropData.airDropFbx = airDropFbx;
            airdropData.aridropPrefab = aridropPrefab;
            airdropData.aridropDropId = aridropDropId;
            this.conf = conf;
        }
    }

    private AirdropModel airdropModel;
    private AirdropRewardPanel airdropPanel;
    private GameObject airdropGo;
    private GameObject containerGo;
    private GameObject fx_airdrop_containerdisappear;
    private ItemData itemData;

    public async void ShowAirdropModel()
    {
        var aridropPrefab = airdropData.aridropPrefab;
        var planePrefab = "prop_airdop_airscplane";
        // Mirrors the run: when side is below 0.5, the plane X values, the pack X offset and the
        // landing Y rotation are all negated. For example, a start X of 15 becomes -15, so the
        // plane enters from the other side.
        float side = UnityEngine.Random.value;
        float planeStartX = UnityEngine.Random.Range(conf.airDropPlaneStartX[0], conf.airDropPlaneStartX[1]);
        float planeEndX = UnityEngine.Random.Range(conf.airDropPlaneEndX[0], conf.airDropPlaneEndX[1]);
        // Only the X offset is randomised here. The pack start height uses
        // airDropPackFlyStartRand.y directly, and Z gets its own random offset further down.
        float airDropPackFlyStartXRand = UnityEngine.Random.Range(0f, conf.airDropPackFlyStartRand.x);
        float airDropFlyTargetRotationYRand = UnityEngine.Random.Range(conf.airDropFlyTargetRotationYRand[0],
            conf.airDropFlyTargetRotationYRand[1]);
        if (side < 0.5f)
        {
            planeStartX = -planeStartX;
            planeEndX = -planeEndX;
            airDropPackFlyStartXRand = -airDropPackFlyStartXRand;
            airDropFlyTargetRotationYRand = -airDropFlyTargetRotationYRand;
        }

        var planeEndPos = conf.airDropPlaneEndPos;
        planeEndPos.x = planeEndX;
        var planeStartPos = conf.airDropPlaneStartPos;
        planeStartPos.x = planeStartX;
        // The heading faces along the flight path, and an extra -90 degree X rotation is applied
        // on top when the plane is spawned.
        var planeRotation = Quaternion.LookRotation(planeEndPos - planeStartPos);

        var plane=await Addressables.InstantiateAsync(planePrefab,planeStartPos,planeRotation*Quaternion.Euler(-90f,0f,0f),null).Task;
        if (plane!=null)
        {
            GContext.Publish(new EventFishingSound("audio_airdrop_airplane", 0f));
            // The plane releases its own instance when the linear flight ends, so Dispose does not
            // track it.
            plane.transform.DOMove(planeEndPos, conf.airDropPlaneFlyTime)
                .OnComplete(() => { Addressables.ReleaseInstance(plane); })
                .SetEase(Ease.Linear);
        }
        // Not awaited, so the panel loads while the appear delay runs. If the panel has not loaded
        // by the time ClaimDelay runs, ShowClaim is skipped.
        ShowPanel();
        await Awaiters.Seconds(conf.airDropAppearDelay);

        Vector3 airdropStartPos=new Vector3();
        //空投包的起始位置
        airdropStartPos.x = conf.airDropFlyTargetPos.x+airDropPackFlyStartXRand;
        airdropStartPos.y = conf.airDropPackFlyStartRand.y;
        airdropStartPos.z = conf.airDropFlyTargetPos.z+UnityEngine.Random.Range(0f,conf.airDropPackFlyStartRand.z);
        airdropGo = await Addressables.InstantiateAsync(aridropPrefab,airdropStartPos,Quaternion.identity).Task;
        if (airdropGo!=null)
        {
            GContext.Publish(new EventFishingSound("audio_airdrop_fly", 0f));
            airdropModel = airdropGo.GetComponent<AirdropModel>();
            //空投包飞行并落下
            airdropGo.transform.DOMove(conf.airDropFlyTargetPos,conf.airDropFlyTime)
                .OnComplete(() => {
                    GContext.Publish(new EventFishingSound("audio_airdrop_drop", 0f));
                    airdropModel.SetTrigger("Drop"); })
                .SetEase(conf.airDropFlyCurve);
            airdropGo.transform.DORotateQuaternion(Quaternion.Euler(0,airDropFlyTargetRotationYRand,0),conf.airDropFlyTime);
            // Waits out the flight so the smoke starts only after the pack has landed.
            await Awaiters.Seconds(conf.airDropFlyTime);
        }
        
        //打开空投包的烟雾
        airdropModel.FxSmokeDelay(conf.airDropFxSmokeDelay,conf.airDropPackIdleDelay);
        await ClaimDelay();
    }

    /// <summary>
    /// Passes OnCloseClaim to the panel's Init. If the panel cannot be shown, it waits 5 seconds
    /// and calls OnCloseClaim itself so the sequence still finishes.
    /// </summary>
    private async Task ShowPanel()
    {
        
        var panel = await UIManager.Instance.ShowUINotLoading(UITypes.AirdropRewardPanel);
        if (panel != null)
        {
            airdropPanel = panel.GetComponent<AirdropRewardPanel>();
            //开始倒计时
            airdropPanel.Init(conf.airDropTitleDelay,OnCloseClaim);
        }
        else
        {
            await Awaiters.Seconds(5);
            OnCloseClaim();
        }
    }

    private async Task ClaimDelay()
    {
        if (airdropPanel)
        {
            await Awaiters.Seconds(conf.airDropClaimDelay);
            airdropPanel.ShowClaim();
        }
    }

    /// <summary>
    /// Grants the reward for aridropDropId. Only the first returned item is kept, in both itemData
    /// and targetAddData.
    /// </summary>
    private void OpenAirdropModel()
    {
        //刷出奖励道具
        var drops =
            GContext.container.Resolve<PlayerItemData>().AddItemByDrop(airdropData.aridropDropId, false,RewardType.Normal, false);
        if (drops != null)
        {
            itemData = drops[0];
            Debug.Log("OpenAirdrop :" + itemData.id + "  " + itemData.count);
            targetAddData = new TargetAddData(drops[0].id, drops[0].curCount, (int) drops[0].count, false);
        }

        //播放开箱动画
        GContext.Publish(new EventFishingSound("audio_airdrop_open", 0f));
        airdropModel.AirDropOpen(conf.airDropOpenDelay,conf.airDropPackVanishDelay);
    }

    /// <summary>
    /// Publishes a reset event with playAirdropClaim set after the camera-back delay. It runs
    /// independently of the event that ContainerDelay publishes.
    /// </summary>
    private async void ClaimCameraBackDelay()
    {
        var arg = new ResetFishingStatusEvent();
        arg.isAirDrop = true;
        arg.playAirdropClaim = true;
        await Awaiters.Seconds(conf.airDropCameraBackDelay);
        GContext.Publish(arg);
    }

    private async void ContainerDelay()
    {
        var result = new ResetFishingStatusEvent();
        result.isAirDrop = true;
        // The fish ID is sent only for subtype 4; otherwise fishItemId keeps its default.
        if (airdropData.fishSubType == 4)
        {
            result.fishItemId = airdropData.fishItemID;
        }

        await Awaiters.Seconds(conf.airDropContainerDelay);
        //容器飞到玩家位置然后消失
        containerGo = await Addressables.InstantiateAsync(airdropData.airDropFbx.Fbx, airdropModel.Content.position,
            Quaternion.identity).Task;
        if (containerGo!=null)
        {
            var container = containerGo.GetComponent<AirdropContentModel>();
            container.SetTrigger("Fly");
            // The first flight is an offset relative to the pack's Content position, not an
            // absolute target.
            containerGo.transform.DOMove(conf.airDropContainerFirstFlyRelativePos, conf.airDropContainerFirstFlyTime).SetRelative(true).SetEase(conf.airDropContainerFirstFlyCurve);
            await Awaiters.Seconds(conf.airDropContainerFirstFlyTime);
        
            // Scales all three axes from the current X scale. For example, a local X scale of 2
            // with a fly scale of 0.5 gives a uniform scale of 1.
            containerGo.transform.DOScale(Vector3.one*containerGo.transform.localScale.x*conf.airDropContainerFlyScale, conf.airDropContainerFlyTime)
                .SetEase(conf.airDropContainerFlyCurve);
            containerGo.transform.DOMove(conf.airDropContainerFlyPos, conf.airDropContainerFlyTime).SetEase(conf.airDropContainerFlyCurve);
            await Awaiters.Seconds(conf.airDropContainerFlyTime);

            container.SetTrigger("Show");
            if (!string.IsNullOrEmpty(airdropData.airDropFbx.FxShow))
            {
                await Awaiters.Seconds(conf.airDropContainerFxDelay);
                GContext.Publish(new EventFishingSound(airdropData.airDropFbx.AudioShow, 0f));
                //消失特效播放,Play_Fx_Airdrop_ContainerDisappear
                fx_airdrop_containerdisappear = await Addressables.InstantiateAsync(airdropData.airDropFbx.FxShow,
                    containerGo.transform.position, Quaternion.identity).Task;
            }
        }
        // Waits the remaining time after the effect delay. For example, a vanish delay of 1.5 and
        // an effect delay of 0.5 waits 1.0 more. The same subtraction applies even when no effect
        // was played.
        await Awaiters.Seconds(conf.airDropVanishDelay-conf.airDropContainerFxDelay);
        // Reads the container's screen position before Dispose releases the container.
        targetPos = ConvertTools.WorldToScreenPoint(containerGo.transform.position, false);
        GContext.Publish(result);
        Dispose();
    }

    /// <summary>
    /// Starts both async flows without awaiting them, then grants the reward synchronously, so
    /// targetAddData is set before either flow's delay ends. The panel is destroyed right away.
    /// </summary>
    private void OnCloseClaim()
    {
        ClaimCameraBackDelay();
        OpenAirdropModel();
        ContainerDelay();
        UIManager.Instance.DestroyUI(UITypes.AirdropRewardPanel, 0);
    }

    /// <summary>
    /// Releases and nulls each instance, so a repeated call skips anything already released.
    /// </summary>
    public void Dispose()
    {
        if (airdropGo!=null)
        {
            Addressables.ReleaseInstance(airdropGo);
            airdropGo = null;
        }

        if (containerGo!=null)
        {
            Addressables.ReleaseInstance(containerGo);
            containerGo = null;
        }

        if (fx_airdrop_containerdisappear!=null)
        {
            Addressables.ReleaseInstance(fx_airdrop_containerdisappear);
            fx_airdrop_containerdisappear = null;
        }
    }
}
