/*
 * Holds the shared state for one fishing session: the behavior config, the rod and fish data,
 * damage and retry multipliers, and UI flags. Init must finish before SetRodData or InitEatHp
 * runs, because both read the table set that Init resolves from the container. Between casts,
 * Reset puts the multipliers back to 1 and clears the per-catch fields. The query helpers read
 * fishItem, curMapData or fishEatDataList directly, so those must be assigned before the helpers
 * are called.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using DG.Tweening;
using UnityEngine;
using cfg;
using asap.core;
using UnityEngine.AddressableAssets;

public class FishingData
{
    /// <summary>
    /// Awaits the addressable asset under the key "FishingBehaviorConf" and casts it. An asset of
    /// another type throws at the cast. After that it resolves the Tables set.
    /// </summary>
    public async Task Init()
    {
        var fishingBehaviorConfHandle = Addressables.LoadAssetAsync<object>("FishingBehaviorConf");
        object fishingBehaviorConfAsset = await fishingBehaviorConfHandle.Task;
        fishingBehaviorConf = (FishingBehaviorConf)fishingBehaviorConfAsset;

        _tables = GContext.container.Resolve<Tables>();
    }
    /// <summary>
    /// Caches the rod, its enhancement row looked up by EnhancementID, and its ID. This needs Init
    /// to have run, since _tables is assigned only there.
    /// </summary>
    public void SetRodData(RodData fishRodData)
    {
        this.fishRodData = fishRodData;
        rodEnhancement = _tables.TbRodEnhancement.GetOrDefault(fishRodData.EnhancementID);
        RodId = fishRodData.ID;
    }

    public void ChangeFishData(FishData curFishData)
    {
        this.curFishData = curFishData;
    }

    private Tables _tables;

    /// <summary>
    /// Assigned only by Init.
    /// </summary>
    public FishingBehaviorConf fishingBehaviorConf { get; private set; }
    public bool IsDrawing;
    public bool IsCatchingFish;
    public bool IsCaughtFish;
    public bool IsShowRewardPanel;
    public MapData curMapData;
    public int MapId;
    public FishData curFishData;
    public FixedFishList fixedFishList;
    public FishData swimFishData;
    public RodEnhancement rodEnhancement;
    public int RodId;
    public RodData fishRodData;
    public Item fishItem;
    public Item swimItem;
    public List<FishData> fishEatDataList;
    public float MaxLinelength;
    public float MaxZEscape;
    public float MaxYEscape;
    public float DashStayTime;
    /// <summary>The fish is in a dash (DashStayTime is set by a dash skill and reset to -1).</summary>
    public bool IsDash => DashStayTime > 0;
    public float FishSpeed;
    public FishDash DashStay;
    public FishStruggle FishStruggle;
    public FishJump FishJump;
    public float NextPointNearDistance;
    public float NextPointFarDistance;
    public float EnhancedWaitingTime;
    public float ExtraUnderwaterOffset;
    public bool isWeather;
    public int NewItemID;
    public int NewIndex;
    

    public float fishWeight { get; set; }
    public float random { get; set; }
    public int CardLevel { get; set; }
    public float EventFishDamageMag { get; set; }
    public float CardDamageMag { get; set; }
    public float WeightIncEvent { get; set; }
    /// <summary>
    /// These multipliers start at 1 so they are neutral until changed, and Reset sets them back to
    /// 1.
    /// </summary>
    public float FishDamageMag { get; set; } = 1f;
    public float FishingRetryPowerReduction { get; set; } = 1f;
    public float FishingRetryEscapeReduction { get; set; } = 1f;
    public float FishingRetryHPReduction { get; set; } = 1f;

    public float StrugglingPower { get; set; }
    public float Speed { get; set; }
    public float Vigilance { get; set; }
    public float BottleOpenDelay = 1.95f;

    public List<float> StrengthToScale { get; set; }
    public float FishVigilanceToTime { get; set; }
    public float RodVigilanceToTime { get; set; }
    /// <summary>
    /// True when an airdrop controller is assigned or when any of the target-buff, piggy-bank or
    /// bargain-pack flags is set.
    /// </summary>
    public bool IsHideRod => airdopCtrl != null || isAddTargetBuff || isAddPiggyBank || isAddBarginPack;

    public Transform mainCamera;
    public Quaternion startEuler;
    public float startTimer;
    public float endTimer;
    public FishingResult fishingResult = FishingResult.Success;

    /// <summary>
    /// The camera's Euler angles are zeroed before the rotation is captured, so startEuler always
    /// holds the identity local rotation.
    /// </summary>
    public void SetCamera(Transform camera)
    {
        mainCamera = camera;
        camera.localEulerAngles = new Vector3(0, 0, 0);
        startEuler = camera.localRotation;
    }

    /// <summary>
    /// Elapsed time between the two stamps; for example, start 3.5 and end 10 give 6.5.
    /// </summary>
    public float GetFishingTimer()
    {
        return endTimer - startTimer;
    }

    public void StopAuto()
    {
        // The published event carries the current IsDrawing value.
        GContext.Publish(new StopAutoEvent() { IsDrawing = IsDrawing});
    }

    public bool isMapBuff;
    public bool isAddTargetBuff;
    public bool isAddPiggyBank;
    public bool isAddBarginPack;
    public AirdopCtrl airdopCtrl;
    public bool isAwaitTargetBuff;
    public Vector3 image_extra_pos { get; set; }
    public bool isShowTargetPanel;
    public int jerking_count;
    public int addCollecting { get; set; }
    public int stickle_state;
    public bool IsFree;
    public bool IsDuel;

    /// <summary>
    /// A value of -1 means no UI eat percentage was chosen, and InitEatHp resets the field to it
    /// first.
    /// </summary>
    public float UIEatHpPercent = -1;
    public float FishAnimSpeed = 1f;

    public bool IsRetry;
    public float FishSkillIncPerform;
    public float FishSkillDecPerform;
    public float FishSkillPerformSpeed;
    public float FishSkillPerformBack;
    public int retry_ways;

    /// <summary>
    /// A fixed-list row with a nonzero EatFishType takes precedence over the random roll. Only type
    /// 1 copies the row's percentage, and any other type leaves the value at -1.
    /// </summary>
    public void InitEatHp()
    {
        UIEatHpPercent = -1;
        // The key is the angling count plus one, so after 4 anglings the lookup uses row 5.
        FixedFishList fixedFish = _tables.TbFixedFishList.GetOrDefault(GContext.container.Resolve<GameCore.PlayerFishData>().GetAnglingCount() + 1);
        if (fixedFish != null && fixedFish.EatFishType != 0)
        {
            if (fixedFish.EatFishType == 1)
            {
                UIEatHpPercent = fixedFish.UIEatHpPercent;
            }
        }
        else 
        { 
            // This path reads swimFishData, so that field must be set when there is no usable
            // fixed row.
            FishEatFish fishEatFish = _tables.TbFishEatFish.GetOrDefault(swimFishData.EatFishID);
            // This default random percentage stays when there is no eat row or its EatWeight is
            // not positive.
            UIEatHpPercent = Random.Range(0, 1f);
            if (fishEatFish != null && fishEatFish.EatWeight > 0)
            {
                int sum = fishEatFish.UIEatWeight + fishEatFish.EatWeight;
                // The integer Random.Range excludes its upper bound. With UIEatWeight 30 and
                // EatWeight 70, the roll is 0–99, and a roll below 30 (a 30% chance) picks a
                // percentage from the row's range; otherwise the value is -1.
                if (Random.Range(0, sum) < fishEatFish.UIEatWeight)
                {
                    UIEatHpPercent = Random.Range(fishEatFish.UIEatHpPercent[0],
                        fishEatFish.UIEatHpPercent[1]);

                }
                else
                {
                    UIEatHpPercent = -1;
                }
            }
        }
    }

    public string AudioRewardFish;

    /// <summary>
    /// Each value is interpolated from its base toward 1 by p. For example, IncPerform 0.4 and p
    /// 0.5 give 0.4 + 0.6 × 0.5 = 0.7; p 0 keeps the base and p 1 gives 1.
    /// </summary>
    public void SetFishSkillPerformSpeed(float p)
    {
        FishSkillPerformSpeed = FishSkillIncPerform + (1 - FishSkillIncPerform) * p;
        FishSkillPerformBack = FishSkillDecPerform + (1 - FishSkillDecPerform) * p;
    }

    /// <summary>
    /// Clears only the per-catch fields listed here; map, rod, fish data and flags are kept.
    /// </summary>
    public void Reset()
    {
        FishDamageMag = 1;
        FishingRetryPowerReduction = 1;
        FishingRetryEscapeReduction = 1;
        FishingRetryHPReduction = 1;
        fishItem = null;
        NewItemID = 0;
        fixedFishList = null;
        IsRetry = false;
        AudioRewardFish = null;
    }
    public System.DateTime LastCastingTime;

    /// <summary>
    /// These predicates dereference fishItem, which Reset sets to null, so they need an item
    /// assigned after a reset.
    /// </summary>
    public bool IsEventGameFish()
    {
        return fishItem.SubType == 11 || fishItem.SubType == 12;
    }

    public bool IsGeneralFish()
    {
        return fishItem.SubType == 1;
    }

    public bool IsKeepsakeFish()
    {
        return fishItem.SubType == 4;
    }

    public bool IsNewItemFish()
    {
        return fishItem.Quality > 5;
    }

    public bool IsPiggyBankFish()
    {
        return fishItem.SubType == 22;
    }

    public bool IsBarginPackFish()
    {
        return fishItem.SubType == 21;
    }

    public bool IsPackItemFish()
    {
        return fishItem.SubType == 21 || fishItem.SubType == 22;
    }

    /// <summary>
    /// These return the map's own values and need curMapData to be set.
    /// </summary>
    public List<float> SwimmingAreaX()
    {
        return curMapData.SwimmingAreaX;
    }

    public List<float> SwimmingAreaZ()
    {
        return curMapData.SwimmingAreaZ;
    }

    public float CameraMaxAngle()
    {
        return curMapData.CameraMaxAngle;
    }

    public float FishMaxAngle()
    {
        return curMapData.FishMaxAngle;
    }

    /// <summary>
    /// Returns the rod's threshold, or 0 when no rod has been set.
    /// </summary>
    public float HoldThreshold()
    {
        if (fishRodData != null)
        {
            return fishRodData.HoldThreshold;
        }
        else if (fishRodData != null)
        {
            return fishRodData.HoldThreshold;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// True when the list has any entries; the list itself must be assigned.
    /// </summary>
    public bool IsEact()
    {
        return fishEatDataList.Count > 0;
    }
}
