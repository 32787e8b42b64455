/*
 * Displays a club emblem made of an avatar icon drawn over a frame background, set from a combined
 * "avatar#frame" key. A null or empty key, or one without '#', falls back to the configured
 * initial avatar and frame, built the same way the create panel builds its default.
 */
using asap.core;
using cfg;
using UnityEngine;
using UnityEngine.UI;

public class ClubHead : MonoBehaviour
{
    public Image bg_head;
    public Image icon_head;
    private void Awake() {
        this.bg_head = this.transform.Find("bg_head").GetComponent<Image>();
        this.icon_head = this.transform.Find("icon_head").GetComponent<Image>();
    }
    
    public void SetData(string avatars)
    {
        string avatar, frame;
        if (string.IsNullOrEmpty(avatars) || !avatars.Contains('#'))
        {
            int avatarIndex = GContext.container.Resolve<Tables>().TbGlobalConfig.ClubInitAvatar;
            int frameIndex = GContext.container.Resolve<Tables>().TbGlobalConfig.ClubInitFrame;
            avatars = GContext.container.Resolve<Tables>().TbClubAvatar[avatarIndex].Avatar + "#" + GContext.container.Resolve<Tables>().TbClubFrame[frameIndex].Frame;
        }
        // Only the first two parts are used; for example "a#b" sets the icon to a and the frame to
        // b.
        string[] strs = avatars.Split('#');
        avatar = strs[0];
        frame = strs[1];
        GContext.container.Resolve<IUIService>().SetImageSprite(icon_head, avatar);
        GContext.container.Resolve<IUIService>().SetImageSprite(bg_head, frame);
    }
    
    /// <summary>
    /// SetIcon and SetFrame each change one layer, so the head picker can preview one part at a
    /// time.
    /// </summary>
    public void SetIcon(string avatar)
    {
        GContext.container.Resolve<IUIService>().SetImageSprite(icon_head, avatar);
    }
    
    public void SetFrame(string frame)
    {
        GContext.container.Resolve<IUIService>().SetImageSprite(bg_head, frame);
    }
}
