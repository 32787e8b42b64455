/*
 * Publishes a vibration event with the inspector-set haptic type whenever enabled.
 */
using GameCore;

public class OutPlayVibration : UnityEngine.MonoBehaviour
{
    public HapticTypes hapticTypes;
    private void OnEnable()
    {
        asap.core.GContext.Publish(new VibrationData(hapticTypes));
    }
}
