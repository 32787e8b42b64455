/*
 * Caches the reward cell's controls by fixed child paths, once in the constructor. Every control
 * except bg sits under the All node. GodsFightPrizePropItem hides All as a whole for placeholder
 * entries, so bg stays visible in that case.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
public class PrizePropItemComponent : ComponentBase
{
    /// <summary>
    /// prizeIcon is an S3Button, so the icon itself is the click target that GodsFightPrizePropItem
    /// wires to its detail popup.
    /// </summary>
    [HideInInspector]public HotUpdate.UIExtern.S3Button prizeIcon;
    [HideInInspector]public UnityEngine.UI.Image bg;
    [HideInInspector]public UnityEngine.UI.Image quaBg;
    [HideInInspector]public UnityEngine.UI.Image hD;
    [HideInInspector]public UnityEngine.UI.Text prizeNum;
    [HideInInspector]public UnityEngine.UI.Text quaTxt;
    [HideInInspector]public UnityEngine.UI.Text actor_Qua;
    [HideInInspector]public UnityEngine.GameObject all;

    public PrizePropItemComponent(Transform transform) : base(transform)
    {
        prizeIcon = mTransform.Find("All/PrizeIcon").GetComponent<HotUpdate.UIExtern.S3Button>();
        bg = mTransform.Find("bg").GetComponent<UnityEngine.UI.Image>();
        quaBg = mTransform.Find("All/QuaBg").GetComponent<UnityEngine.UI.Image>();
        hD = mTransform.Find("All/HD").GetComponent<UnityEngine.UI.Image>();
        prizeNum = mTransform.Find("All/PrizeNum").GetComponent<UnityEngine.UI.Text>();
        quaTxt = mTransform.Find("All/QuaTxt").GetComponent<UnityEngine.UI.Text>();
        actor_Qua = mTransform.Find("All/Actor_Qua").GetComponent<UnityEngine.UI.Text>();
        // all is held as a GameObject so the owning cell can toggle the whole group with one
        // SetActive call.
        all = mTransform.Find("All").gameObject;
    }
}
}
