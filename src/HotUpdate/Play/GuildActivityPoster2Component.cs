/*
 * Caches the guild activity poster's buttons, images, texts and earnings scroll area by fixed
 * child paths under the root, once in the constructor. Most nodes sit under Bg, while MarkBg is a
 * direct child of the root. A renamed or moved child makes Find return null, and the constructor
 * then throws on GetComponent or gameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
public class GuildActivityPoster2Component : ComponentBase
{
    [HideInInspector]public HotUpdate.UIExtern.S3Button go_Btn;
    [HideInInspector]public HotUpdate.UIExtern.S3Button close_Btn;
    [HideInInspector]public UnityEngine.UI.Image markBg;
    [HideInInspector]public UnityEngine.UI.Image bg;
    [HideInInspector]public UnityEngine.UI.Image earningsViewport;
    [HideInInspector]public UnityEngine.UI.Image BgBgI;
    [HideInInspector]public UnityEngine.UI.Text go_Txt;
    [HideInInspector]public UnityEngine.UI.Text aquireTxt;
    [HideInInspector]public UnityEngine.UI.Text title_txt;
    [HideInInspector]public UnityEngine.UI.Text title_txt1;
    [HideInInspector]public UnityEngine.UI.Text title_txt2;
    [HideInInspector]public UnityEngine.UI.Text timeTxt;
    [HideInInspector]public UnityEngine.UI.Text leftTimeTxt;
    [HideInInspector]public UnityEngine.GameObject earningsPack;
    [HideInInspector]public UnityEngine.GameObject earningsContent;

    public GuildActivityPoster2Component(Transform transform) : base(transform)
    {
        go_Btn = mTransform.Find("Bg/Go_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
        close_Btn = mTransform.Find("Bg/Close_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
        markBg = mTransform.Find("MarkBg").GetComponent<UnityEngine.UI.Image>();
        bg = mTransform.Find("Bg").GetComponent<UnityEngine.UI.Image>();
        earningsViewport = mTransform.Find("Bg/EarningsPack/EarningsViewport").GetComponent<UnityEngine.UI.Image>();
        // BgBgI is the lowercase Bg/bg child, a different node from the bg field, which is Bg
        // itself.
        BgBgI = mTransform.Find("Bg/bg").GetComponent<UnityEngine.UI.Image>();
        go_Txt = mTransform.Find("Bg/Go_Btn/Go_Txt").GetComponent<UnityEngine.UI.Text>();
        aquireTxt = mTransform.Find("Bg/AquireTxt").GetComponent<UnityEngine.UI.Text>();
        title_txt = mTransform.Find("Bg/Title_txt").GetComponent<UnityEngine.UI.Text>();
        title_txt1 = mTransform.Find("Bg/Title_txt1").GetComponent<UnityEngine.UI.Text>();
        title_txt2 = mTransform.Find("Bg/Title_txt2").GetComponent<UnityEngine.UI.Text>();
        timeTxt = mTransform.Find("Bg/TimeTxt").GetComponent<UnityEngine.UI.Text>();
        leftTimeTxt = mTransform.Find("Bg/LeftTimeTxt").GetComponent<UnityEngine.UI.Text>();
        // These two are kept as GameObjects rather than components, so callers can toggle them or
        // parent objects under them. earningsContent is the node nested inside the viewport.
        earningsPack = mTransform.Find("Bg/EarningsPack").gameObject;
        earningsContent = mTransform.Find("Bg/EarningsPack/EarningsViewport/EarningsContent").gameObject;
    }
}
}
