// Stand-in for Nice Vibrations (MoreMountains' haptics plug-in, as this project extended it): this machine has no vibration motor, so the calls keep their settings and do nothing.
namespace MoreMountains.NiceVibrations
{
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
    }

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
