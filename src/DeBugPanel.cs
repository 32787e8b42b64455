using UnityEngine;

/// <summary>
/// The GM screen (UITypes.DeBugPanel). isShow says whether the game's panels are drawn: the GM
/// screen can hide them (to look at the scene) and the panels read it when they open.
/// </summary>
public class DeBugPanel : MonoBehaviour
{
    public static bool isShow = true;
}
