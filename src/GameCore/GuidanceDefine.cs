using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace GameCore
{
    /// <summary>
    /// The tutorial's settings asset ("GuidanceConfigAdvanced"): its groups of steps, how long a
    /// press lasts, after how many taps a step may be skipped, and when the skip button shows.
    /// </summary>
    public class GuidanceDefineSetting : ScriptableObject
    {
        public GuidanceGroupDefine[] guidanceGroupDefines;
        public float duration;
        public int MaxClickNum;
        public float ShowSkipTimer;
    }

    /// <summary>A tutorial: its steps and the condition (type and parameter) that starts it.</summary>
    [Serializable]
    public class GuidanceGroupDefine
    {
        public GroupName groupName;
        public GuideTriggerConditions TriggerConditionsType;
        public string TriggerConditionsParameter;
        public GuidanceDefine[] guidanceDefines;
    }

    /// <summary>
    /// One tutorial step on a panel: what it shows (mask and hole, finger, text box, voice), what
    /// it waits for (completeType), its delays, and which objects it shows, hides or highlights.
    /// isKey marks a step to resume from (JumpIndex) when the game stopped during the tutorial.
    /// </summary>
    [Serializable]
    public class GuidanceDefine
    {
        public string Description;
        public string panelName;
        public bool isKey;
        public int JumpIndex;
        public bool isAutoNext;

        public CompleteType completeType;
        public string completeTypeParameter;
        public float holdTime;

        public MaskType maskType;
        public HollowedType hollowedType;
        public float maskRadius;
        public float maskDelayed;
        public string[] highlightedNode;
        public string buttonPath;

        public bool isFinger;
        public FingerType fingerType;
        public float fingerRotate;
        public float fingerDelayed;

        public bool isDelayedClick;
        public float clickDelayed;

        public TextBoxType textBoxType;
        public string textContent;
        public float textDelayed;
        public string anchorPath;
        public Vector2 pos;
        public string popupNode;
        public AssetReferenceT<AudioClip> assetReference;

        public string showRootPath;
        public string hideRootPath;
        public bool endAutoShow;
        public bool isOutHide;
        public float outHideDelayed;
    }

    /// <summary>
    /// Asks whether a tutorial step is showing: the guidance panel fills in the step, and tcs ends
    /// when the step closes.
    /// </summary>
    public class IsShowGuidance
    {
        public bool isShow;
        public bool isStop;
        public int curIndex;
        public string curIndexDes;
        public GroupName curGroupName;
        public FingerType fingerType;
        public TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
    }
}
