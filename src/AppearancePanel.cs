using UnityEngine;

/// <summary>
/// The rod appearance screen. The screen that opens it says where it was opened from.
/// </summary>
public class AppearancePanel : MonoBehaviour
{
    public AppearanceOpenType appearanceOpenType;
}
