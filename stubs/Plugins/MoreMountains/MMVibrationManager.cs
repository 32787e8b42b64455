// Stand-in for Nice Vibrations (MoreMountains' haptics plug-in, as this project extended it): this machine has no vibration motor, so the calls keep their settings and do nothing.

/// <summary>
/// The haptic kinds. The project's copy of the plug-in has them in the global namespace (its
/// callers name them without a using) and adds SoftVibration, a plain vibration. Callers also
/// use shorter or upper-case names for the same kinds: those are aliases of the same values.
/// </summary>
public enum HapticTypes
{
    Selection,
    Success,
    Warning,
    Failure,
    LightImpact,
    MediumImpact,
    HeavyImpact,
    RigidImpact,
    SoftImpact,
    SoftVibration,

    Error = Failure,
    Light = LightImpact,
    Medium = MediumImpact,
    Heavy = HeavyImpact,
    Rigid = RigidImpact,
    Soft = SoftImpact,
    MEDIUM_IMPACT = MediumImpact,
    HEAVY_IMPACT = HeavyImpact,
}

namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
        // Android vibration length (ms) and strength (1-255) of each impact kind.
        public static long LightDuration = 20;
        public static int LightAmplitude = 40;
        public static long MediumDuration = 40;
        public static int MediumAmplitude = 120;
        public static long HeavyDuration = 80;
        public static int HeavyAmplitude = 255;
        public static long RigidDuration = 20;
        public static int RigidAmplitude = 255;
        public static long SoftDuration = 80;
        public static int SoftAmplitude = 40;

        public static void iOSInitializeHaptics()
        {
        }

        public static void iOSReleaseHaptics()
        {
        }

        public static void Haptic(HapticTypes type)
        {
        }

        public static void Vibrate()
        {
        }
    }
}
