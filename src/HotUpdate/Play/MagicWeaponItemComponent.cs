//本文件是脚本工具自动生成的,请不要直接修改此文件!
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
     /// <summary>
     /// Binds the parts of a single item view from paths relative to its own transform. These are
     /// three S3Button controls, images for background, quality, stars and fragment progress,
     /// several text labels, and the star_group and effect_parent objects. The lookups are
     /// independent and run once in the constructor. A path that is absent throws there, while a
     /// child that lacks the requested component leaves its field null.
     /// </summary>
     public class MagicWeaponItemComponent : ComponentBase
     {
/// <summary>
/// An S3Button despite the _img suffix; it sits inside fragment_progressbar_di_img together with
/// the progress image and its text.
/// </summary>
[UnityEngine.HideInInspector]
public S3Button fragment_icon_img;
[UnityEngine.HideInInspector]
public S3Button icon_img;
[UnityEngine.HideInInspector]
public S3Button name_bg_img;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image bg_img;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image fragment_progress_img;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image fragment_progressbar_di_img;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image star_icon_img;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image hd;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image qua_img;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image compose_bg_img;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text compose_txt;
/// <summary>
/// A child of the resonance_level_txt object, so deactivating that label's GameObject also hides
/// this one.
/// </summary>
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text resonance_up_txt;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text star_txt;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text not_obtain_txt;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text name_txt;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text fragment_progrss_txt;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text resonance_level_txt;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject star_group;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject effect_parent;
/// <summary>
/// No path has a MainArea prefix, so the transform passed in must be the item's own root, not a
/// screen that contains it.
/// </summary>
public MagicWeaponItemComponent(UnityEngine.Transform transform) : base(transform)
{
fragment_icon_img = mTransform.Find("fragment_progressbar_di_img/fragment_icon_img").GetComponent<S3Button>();
icon_img = mTransform.Find("icon_img").GetComponent<S3Button>();
name_bg_img = mTransform.Find("name_bg_img").GetComponent<S3Button>();
bg_img = mTransform.Find("bg_img").GetComponent<UnityEngine.UI.Image>();
fragment_progress_img = mTransform.Find("fragment_progressbar_di_img/fragment_progress_img").GetComponent<UnityEngine.UI.Image>();
fragment_progressbar_di_img = mTransform.Find("fragment_progressbar_di_img").GetComponent<UnityEngine.UI.Image>();
// Looked up under star_group, which is also kept whole as a GameObject below.
star_icon_img = mTransform.Find("star_group/star_icon_img").GetComponent<UnityEngine.UI.Image>();
hd = mTransform.Find("hd").GetComponent<UnityEngine.UI.Image>();
qua_img = mTransform.Find("qua_img").GetComponent<UnityEngine.UI.Image>();
compose_bg_img = mTransform.Find("compose_bg_img").GetComponent<UnityEngine.UI.Image>();
compose_txt = mTransform.Find("compose_bg_img/compose_txt").GetComponent<UnityEngine.UI.Text>();
resonance_up_txt = mTransform.Find("resonance_level_txt/resonance_up_txt").GetComponent<UnityEngine.UI.Text>();
star_txt = mTransform.Find("star_group/star_txt").GetComponent<UnityEngine.UI.Text>();
not_obtain_txt = mTransform.Find("not_obtain_txt").GetComponent<UnityEngine.UI.Text>();
name_txt = mTransform.Find("name_bg_img/name_txt").GetComponent<UnityEngine.UI.Text>();
fragment_progrss_txt = mTransform.Find("fragment_progressbar_di_img/fragment_progrss_txt").GetComponent<UnityEngine.UI.Text>();
resonance_level_txt = mTransform.Find("resonance_level_txt").GetComponent<UnityEngine.UI.Text>();
star_group = mTransform.Find("star_group").gameObject;
effect_parent = mTransform.Find("effect_parent").gameObject;
}
}
}
