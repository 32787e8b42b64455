/*
 * Binds three nodes under Train_Grp when constructed: its Image, the title Text under TitleBg, and
 * the scroll Content object. Each path is relative to mTransform, and a missing node throws as
 * soon as it is accessed.
 */
using AOT;
using HotUpdate;
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;

namespace HotUpdate.Play
{
public class GuardianHatchComponent : ComponentBase
{
    [HideInInspector]
    public Image train_Grp;
    [HideInInspector]
    public Text titleTxt;
    [HideInInspector]
    public GameObject content;
    public GuardianHatchComponent(Transform transform) : base(transform)
    {
        train_Grp = mTransform.Find("Train_Grp")
            .GetComponent<Image>();
        titleTxt = mTransform.Find("Train_Grp/TitleBg/TitleTxt")
            .GetComponent<Text>();
        content = mTransform.Find("Train_Grp/Viewport/Content")
            .gameObject;
    }
}
}
