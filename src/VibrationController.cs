/*
 * Plays device haptics for VibrationData events and for direct Trigger calls, all gated by the
 * Vibration setting from ISettingService. Init must run first to subscribe and to set up iOS
 * haptics; the finalizer disposes the subscription and releases them. An event with a positive id
 * plays a sequence from the TbVibrationDef table, where each step waits its delay and then plays a
 * haptic type named by a string. Any other event plays its hapticTypes value directly.
 */
using System;
using GameCore;
using UnityEngine;
using asap.core;
using cfg;
using MoreMountains.NiceVibrations;
using game;
using UniRx;

public class VibrationController
{
    public void Init()
    {
        disposable = GContext.OnEvent<VibrationData>().Subscribe(OnVibrationData);
        Debug.Log("[VibrationController] Init iOSInitializeHaptics");
        MMVibrationManager.iOSInitializeHaptics();
    }

    private void OnVibrationData(VibrationData data)
    {
        // The setting is read on each event, so turning it off takes effect immediately.
        var settingService = GContext.container.Resolve<ISettingService>();
        if (settingService.Vibration)
        {
            // A positive id takes priority; an id of 0 or less falls through to hapticTypes.
            if (data.id > 0) 
            {
                PlayVibrationList(data.id);
                return;
            }
            switch (data.hapticTypes)
            {
                case HapticTypes.RigidImpact:
                case HapticTypes.SoftImpact:
                case HapticTypes.HeavyImpact:
                case HapticTypes.MediumImpact:
                case HapticTypes.LightImpact:
                case HapticTypes.Failure:
                case HapticTypes.Warning:
                case HapticTypes.Success:
                case HapticTypes.Selection:
                    // These nine types map straight to the library's haptic call.
                    MMVibrationManager.Haptic(data.hapticTypes);
                    break;
                // SoftVibration uses the library's plain vibration; any other value falls back to
                // Unity's Handheld.Vibrate.
                case HapticTypes.SoftVibration:
                    MMVibrationManager.Vibrate();
                    break;
                default:
                    Handheld.Vibrate();
                    break;
            }
        }
    }

    async void PlayVibrationList(int id)
    {
        if (!IsVibrate)
            return;
        // Missing tables or an unknown id end the sequence without playing anything.
        var tb = GContext.container.Resolve<Tables>();
        if(tb==null)
            return;
        var def = tb.TbVibrationDef.GetOrDefault(id);
        if (def == null)
            return;
        var vibrationList = def.VibrationList;
        var vibrationTimeList = def.DelayList;
        // VibrationList and DelayList are read pairwise by index, and delays are relative: step i
        // waits DelayList[i] seconds after the previous step, then plays VibrationList[i]. E.g.
        // delays 0 and 0.2 play the first step at once and the second 0.2 s later.
        for (int i = 0; i < vibrationList.Count;i++)
        {
            // Because this is async void, the event handler returns before the sequence finishes;
            // the setting is not rechecked between steps.
            await Awaiters.Seconds(vibrationTimeList[i]);
            OnVibrationData(vibrationList[i]);
        }
    }



    private IDisposable disposable;

    /// <summary>
    /// Cleanup runs only when the garbage collector finalizes the instance, so the subscription and
    /// iOS haptics stay active until then.
    /// </summary>
    ~VibrationController()
    {
        disposable.Dispose();
        disposable = null;
        MMVibrationManager.iOSReleaseHaptics();
    }

    /// <summary>
    /// Each Trigger method rereads the setting and does nothing when vibration is off.
    /// </summary>
    public void TriggerDefault()
    {
        if (IsVibrate)
        {
            Handheld.Vibrate();
        }
    }

    public void TriggerVibrate()
    {
        if (IsVibrate)
        {
            MMVibrationManager.Vibrate();
        }
    }

    public void TriggerSelection()
    {
        if (IsVibrate)
        {
            MMVibrationManager.Haptic(HapticTypes.Selection);
        }
    }

    public void TriggerSuccess()
    {
        if (IsVibrate)
        {
            MMVibrationManager.Haptic(HapticTypes.Success);
        }
    }

    public void TriggerWarning()
    {
        if (IsVibrate)
        {
            MMVibrationManager.Haptic(HapticTypes.Warning);
        }
    }

    public void TriggerFailure()
    {
        if (IsVibrate)
        {
            MMVibrationManager.Haptic(HapticTypes.Failure);
        }
    }

    public void TriggerLightImpact()
    {
        if (IsVibrate)
        {
            MMVibrationManager.Haptic(HapticTypes.LightImpact);
        }
    }

    public void TriggerMediumImpact()
    {
        if (IsVibrate)
        {
            MMVibrationManager.Haptic(HapticTypes.MediumImpact);
        }
    }

    public void TriggerHeavyImpact()
    {
        if (IsVibrate)
        {
            MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
        }
    }

    public void TriggerSoftImpact()
    {
        if (IsVibrate)
        {
            MMVibrationManager.Haptic(HapticTypes.SoftImpact);
        }
    }

    public void TriggerRigidImpact()
    {
        if (IsVibrate)
        {
            MMVibrationManager.Haptic(HapticTypes.RigidImpact);
        }
    }

    private void OnVibrationData(string hapticTypes)
    {
        // Names that do not parse to a HapticTypes member are skipped; this path does not check
        // the setting itself.
        if (Enum.TryParse(hapticTypes, out HapticTypes type))
        {
            switch (type)
            {
                case HapticTypes.RigidImpact:
                case HapticTypes.SoftImpact:
                case HapticTypes.HeavyImpact:
                case HapticTypes.MediumImpact:
                case HapticTypes.LightImpact:
                case HapticTypes.Failure:
                case HapticTypes.Warning:
                case HapticTypes.Success:
                case HapticTypes.Selection:
                    MMVibrationManager.Haptic(type);
                    break;
                case HapticTypes.SoftVibration:
                    MMVibrationManager.Vibrate();
                    break;
                default:
                    Handheld.Vibrate();
                    break;
            }
        }
    }

    /// <summary>
    /// Resolved from the container on every read rather than cached.
    /// </summary>
    private bool IsVibrate
    {
        get
        {
            var settingService = GContext.container.Resolve<ISettingService>();
            return settingService.Vibration;
        }
    }
}
