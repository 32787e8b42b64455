/*
 * Stores tuning numbers for the fishing, fish-action, camera and airdrop sequences as a Unity
 * ScriptableObject asset, so designers edit them in the inspector rather than in code. There is no
 * behaviour here: every member is a public serialized field with a default value, and the Header
 * attributes group the fields in the inspector. Values saved in an existing asset take precedence
 * over these initializers, so changing a default here only affects newly created assets or fields
 * that were added later.
 */
using UnityEngine;

public class FishingBehaviorConf : ScriptableObject
{
    [Header("FISHING ROD ANGLE SETTINGS")]
    public float RodRotationOffset = -3f;

    /// <summary>
    /// Rod rotation and position values come as Param/Offset pairs per axis; by default the z and x
    /// offsets are 0.
    /// </summary>
    public float zRotationRodParam = 3.35f;
    public float yRotationRodParam = 0.5f;
    public float yRotationRodOffset = 5;
    public float zRotationRodOffset = 0;
    public float xPosRodParam = 1.65f;
    public float xPosRodOffset = 0;

    [Header("FISHING HAND ANGLE SETTINGS")]
    public float xRotationHandParam = 1f;

    public float yRotationHandParam = 1f;
    public float zRotationHandParam = 1f;

    [Header("FISHING CAMERA ANGLE SETTINGS")]
    public float zAngelParam = 0.02f;

    public float zAngelMax = 2f;


    [Header("FISHING DRAWING SETTINGS")]
    public float struggleTime = 10;

    public float force = 1.5f;
    public float zeroPointForce = 1.5f;
    /// <summary>
    /// Range only limits the inspector slider to 0..1; values assigned from code are not clamped.
    /// </summary>
    [Range(0, 1)] public float clickAddForce = 0.35f;
    public float clickAddTmer = 0.25f;
    public float holdTimer = 1;
    public float cameraDrawingOffset = 93;
    public float flashDrawingRefluxAngel = 93;

    [Header("FISHING ENTER MAP SETTINGS")]
    public float rodEnterMapDelay = 2f;


    [Header("FISHING IDLE SETTINGS")]
    public float rodSpidleTime = 5f;

    public float rodSpidle = 0.1f;

    [Header("FISHING REELING SETTINGS")]
    public float reelingSpeed = 1.5f;

    public float comebackTimeUpperLimit = 1.85f;
    /// <summary>
    /// AnimationCurve.Linear(0, 0, 1, 1) is a straight line from (0,0) to (1,1), so until it is
    /// edited, evaluating at t in 0..1 returns t.
    /// </summary>
    public AnimationCurve reelCurve = AnimationCurve.Linear(0, 0, 1, 1);
    public float reelingToPullLength = 12.5f;

    [Header("FISHING PULLING SETTINGS")]
    public float fishingRodDisappearsTimer = 0.1f;

    public float lineHeight = 8;
    public float lineMoveToTopTime = 0.1f;
    public float lineHoldTopTime = 1;
    public float lineMoveToMidTime = 0.1f;
    public float jumpScaleTime = 0.5f;
    public float jumpDuration = 1.2f;
    public float timeStartScale = 0.5f;
    public float timeEndScale = 1f;
    public float timeMinScale = 0.4f;
    /// <summary>
    /// Linear(0, 1, 1, 1) is flat at 1, so this curve yields 1 across 0..1 until it is reshaped in
    /// the asset.
    /// </summary>
    public AnimationCurve timeScaleCurve = AnimationCurve.Linear(0, 1, 1, 1);
    public float caughtFishDelayTime = 0.5f;
    public float caughtFishHideLineTime = 2.075f;

    [Header("FISHING THROWING SETTINGS")]
    public float audioDelay = 1.5f;

    public float flyToWaterTime = 1f;
    public AnimationCurve flyForwardCurve = AnimationCurve.Linear(0, 0, 1, 1);
    public AnimationCurve flyDownCurve = AnimationCurve.Linear(0, 0, 1, 1);
    public float fishFreeControlTime = 1.5f;
    public float fishApproachingZRatio = 0.33f;

    [Header("FISHING WAITING SETTINGS")]
    public float flyDistance = 70f;

    public float waitingDistance = 20f;
    public float waitingMinTime = 2.5f;
    public float waitingMaxTime = 4.5f;
    public float waitingPlay = 0.5f;

    [Header("FISHING PIERCING SETTINGS")]
    public float damageProtectionTime = 0.5f;

    /// <summary>
    /// Both piercing arrays hold three entries by default; an asset may store a different length.
    /// </summary>
    public float[] piercingTime = new float[] { 0.2f, 0.25f, 0.4f };
    public AnimationCurve piercingTimeScaleCurve = AnimationCurve.Linear(0, 1, 1, 1);
    public float[] PiercingAnimExitTime = new float[] { 0.15f, 0.166f, 0.2f };

    [Header("FISH ACTION SETTINGS")]
    public AnimationCurve speedHpCurve = AnimationCurve.Linear(0, 1, 1, 1);
    public float turnTime = 0.3f;

    [Header("FISH CRUISE SETTINGS")]
    public float bigFishSwimSpeed = 10;
    public float bigFishSwimAppearInterval = 25;

    [Header("FISH EAT BY UI")]
    public float bigFishEatSpeed = 40;

    public float bigFishEatTime = 1f;
    public float UIEatExitTime = 2f;
    public float UIEatEndTime = 1f;

    [Header("FISH EAT BY ANIM")]
    public float eatFishActionDelay = 0.666f;

    public float eatenFishVanishedDelay = 1f;
    /// <summary>
    /// This is a separate field from rodAppearDelay in the fail settings; the two names differ by
    /// one letter.
    /// </summary>
    public float rodApearDelay = 1.5f;
    public float rodDrawingForceMaxDelay = 1.833f;
    public float fishSwimmingDelay = 2f;
    public float fishSwimmingToMapTime = 1f;
    public float aniEatExitTime = 2f;
    public float aniEatEndTime = 0.2f;
    public float darknessTimeDelay = 1.75f;
    /// <summary>
    /// Three entries by default; an asset may store a different length.
    /// </summary>
    public float[] fishbosseatingTime = new float[] { 1.99f, 2.216f, 1.99f };
    public float timeEatStartScale = 0.5f;
    public float timeEatEndScale = 2f;
    public float timeEatMinScale = 0.2f;
    public AnimationCurve timeEatScaleCurve = AnimationCurve.Linear(0, 1, 1, 1);

    [Header("FISH COMBO SETTINGS")]
    public float maxComboTipFadeTime = 0.1f;

    public float maxComboFxFadeTime = 0.1f;

    [Header("FISH FAIL SETTINGS")]
    public float rodFailResetTime = 1f;

    /// <summary>
    /// With no initializer, this field and cameraResetDelay start at 0 in a new asset.
    /// </summary>
    public float rodAppearDelay;
    public float cameraResetDelay;

    [Header("CAMERA AFTER PULLING SETTINGS")]
    public float blurDelay = 1f;

    public float blurDistanceZ = 4;

    [Header("AIRDROP AIRPLANE SETTINGS")]
    public float airDropPlaneFlyTime = 3.5f;

    /// <summary>
    /// The start and end positions share x 0 and y 70 and differ only in z, from 50 to 1000, which
    /// is 950 units.
    /// </summary>
    public Vector3 airDropPlaneStartPos = new Vector3(0, 70, 50);
    public Vector3 airDropPlaneEndPos = new Vector3(0, 70, 1000);
    /// <summary>
    /// Each of these X arrays is a two-value pair; the defaults 0..20 and 25..40 are ascending and
    /// do not overlap.
    /// </summary>
    public float[] airDropPlaneStartX = new float[] { 0, 20 };

    public float[] airDropPlaneEndX = new float[] { 25, 40 };
    public float airDropCameraMoveDelay = 1f;
    public float airDropAppearDelay = 0.5f;

    [Header("AIRDROP FLY SETTINGS")]
    public float airDropTitleDelay = 0.5f;

    /// <summary>
    /// Vector3 fields without an initializer, such as this one, airDropFlyTargetPos and the
    /// container positions, start as Vector3.zero.
    /// </summary>
    public Vector3 airDropPackFlyStartRand;
    public float[] airDropFlyTargetRotationYRand = new float[] { -25, -15 };
    public Vector3 airDropFlyTargetPos;
    public float airDropFlyTime = 3f;
    public AnimationCurve airDropFlyCurve = AnimationCurve.Linear(0, 1, 1, 1);
    public float airDropPackIdleDelay = 0.5f;
    public float airDropClaimDelay = 0.5f;

    [Header("AIRDROP OPEN SETTINGS")]
    public float airDropOpenDelay = 0.3f;

    public float airDropPackVanishDelay = 2.5f;
    public float airDropContainerDelay = 0.25f;

    [Header("AIRDROP DROP SETTINGS")]
    public float airDropFxSmokeDelay = 0.25f;

    public float airDropContainerFirstFlyTime = 0.5f;
    public Vector3 airDropContainerFirstFlyRelativePos;
    public AnimationCurve airDropContainerFirstFlyCurve = AnimationCurve.Linear(0, 1, 1, 1);
    public float airDropContainerFlyScale = 1.5f;
    public float airDropContainerFlyTime = 0.5f;
    public Vector3 airDropContainerFlyPos;
    public float airDropContainerFxDelay = 1f;
    public float airDropVanishDelay = 2f;
    public float airDropCameraBackDelay = 0.33f;
    public AnimationCurve airDropContainerFlyCurve = AnimationCurve.Linear(0, 1, 1, 1);
}
