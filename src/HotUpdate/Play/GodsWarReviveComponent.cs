/*
 * Caches references to the revive panel's button, images and texts by looking up fixed child paths
 * under the root transform once, in the constructor. View code can then use these fields instead
 * of repeated Find calls. Every path except Mark_Ima sits under the di panel. If a child is
 * renamed or moved, Find returns null and the constructor throws on GetComponent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
public class GodsWarReviveComponent : ComponentBase
{
    [HideInInspector]public HotUpdate.UIExtern.S3Button quit_Btn;
    [HideInInspector]public UnityEngine.UI.Image mark_Ima;
    [HideInInspector]public UnityEngine.UI.Image di;
    [HideInInspector]public UnityEngine.UI.Image line;
    [HideInInspector]public UnityEngine.UI.Text quit_Txt;
    [HideInInspector]public UnityEngine.UI.Text title;
    [HideInInspector]public UnityEngine.UI.Text beKilled_Txt;
    [HideInInspector]public UnityEngine.UI.Text out_Txt;
    [HideInInspector]public UnityEngine.UI.Text leftReviveCount_Txt;
    [HideInInspector]public UnityEngine.UI.Text autoRevive_Txt;

    public GodsWarReviveComponent(Transform transform) : base(transform)
    {
        // The lookups run only here, so the fields keep pointing at these nodes even if the
        // hierarchy changes later.
        quit_Btn = mTransform.Find("di/Quit_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
        mark_Ima = mTransform.Find("Mark_Ima").GetComponent<UnityEngine.UI.Image>();
        di = mTransform.Find("di").GetComponent<UnityEngine.UI.Image>();
        line = mTransform.Find("di/line").GetComponent<UnityEngine.UI.Image>();
        quit_Txt = mTransform.Find("di/Quit_Btn/Quit_Txt").GetComponent<UnityEngine.UI.Text>();
        title = mTransform.Find("di/title").GetComponent<UnityEngine.UI.Text>();
        beKilled_Txt = mTransform.Find("di/BeKilled_Txt").GetComponent<UnityEngine.UI.Text>();
        out_Txt = mTransform.Find("di/Out_Txt").GetComponent<UnityEngine.UI.Text>();
        leftReviveCount_Txt = mTransform.Find("di/LeftReviveCount_Txt").GetComponent<UnityEngine.UI.Text>();
        autoRevive_Txt = mTransform.Find("di/AutoRevive_Txt").GetComponent<UnityEngine.UI.Text>();
    }
}
}
