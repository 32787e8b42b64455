/*
 * Defines an empty avatar-change event and a component that shows a player's head image by passing
 * a URL to the UI service.
 */
using asap.core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries no data, so subscribers read the avatar and name again from the user service.
/// </summary>
public class ChangeAvatarEvent
{

}
public class Head : MonoBehaviour
{
    public Image bg_head;
    public Image icon_head;
    private void Awake()
    {
        bg_head = transform.Find("bg_head").GetComponent<Image>();
        // The null-conditional lets a missing icon be logged instead of throwing, and SetData then
        // does nothing.
        icon_head = transform.Find("mask/icon_head")?.GetComponent<Image>();
        if (icon_head == null)
        {
            Debug.LogError("《Head》挂在了不该挂的地方，或者没有《mask/icon_head》", this);
        }
    }
    public void SetData(string url)
    {
        if (icon_head != null)
        {
            GContext.container.Resolve<IUIService>().SetHeadImage(icon_head, url);
        }
    }
}
