//本文件是脚本工具自动生成的,请不要直接修改此文件!
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
     /// <summary>
     /// Binds one fetter group entry from paths relative to its own transform. The bound parts are
     /// a top_group with the fetter name and a reward button, an active_group with its highlight
     /// and label, and two scroll views: magic_weapon_scroll and resonance_scroll. Each lookup is
     /// independent and runs once in the constructor. A missing path throws there, while a child
     /// that lacks the requested component leaves its field null.
     /// </summary>
     public class MagicWeaponFetterGroupItemComponent : ComponentBase
     {
[UnityEngine.HideInInspector]
public S3Button reward;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image reward_icon_img;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image reward_hd_img;
/// <summary>
/// Bound as an Image on active_group, which also parents active_high_img and active_txt.
/// </summary>
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image active_group;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image active_high_img;
/// <summary>
/// Found directly under resonance_scroll/Viewport, next to Content rather than inside
/// ViewportContent.
/// </summary>
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image resonance_effect_level;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image point_img;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text reward_num_txt;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text fetter_name_txt;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text active_txt;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject magic_weapon_scroll;
/// <summary>
/// Belongs to magic_weapon_scroll; the Viewport and Content of resonance_scroll are held in
/// resonance_scrollViewport and ViewportContent.
/// </summary>
[UnityEngine.HideInInspector]
public UnityEngine.GameObject viewport;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject content;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject resonance_scroll;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject resonance_scrollViewport;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject ViewportContent;
public MagicWeaponFetterGroupItemComponent(UnityEngine.Transform transform) : base(transform)
{
// No path has a MainArea prefix, so the transform passed in must be the entry's own root.
reward = mTransform.Find("top_group/reward").GetComponent<S3Button>();
reward_icon_img = mTransform.Find("top_group/reward/reward_icon_img").GetComponent<UnityEngine.UI.Image>();
reward_hd_img = mTransform.Find("top_group/reward/reward_hd_img").GetComponent<UnityEngine.UI.Image>();
active_group = mTransform.Find("active_group").GetComponent<UnityEngine.UI.Image>();
active_high_img = mTransform.Find("active_group/active_high_img").GetComponent<UnityEngine.UI.Image>();
resonance_effect_level = mTransform.Find("resonance_scroll/Viewport/resonance_effect_level").GetComponent<UnityEngine.UI.Image>();
point_img = mTransform.Find("resonance_scroll/Viewport/resonance_effect_level/point_img").GetComponent<UnityEngine.UI.Image>();
reward_num_txt = mTransform.Find("top_group/reward/reward_num_txt").GetComponent<UnityEngine.UI.Text>();
fetter_name_txt = mTransform.Find("top_group/fetter_name_txt").GetComponent<UnityEngine.UI.Text>();
active_txt = mTransform.Find("active_group/active_txt").GetComponent<UnityEngine.UI.Text>();
magic_weapon_scroll = mTransform.Find("magic_weapon_scroll").gameObject;
viewport = mTransform.Find("magic_weapon_scroll/Viewport").gameObject;
content = mTransform.Find("magic_weapon_scroll/Viewport/Content").gameObject;
resonance_scroll = mTransform.Find("resonance_scroll").gameObject;
resonance_scrollViewport = mTransform.Find("resonance_scroll/Viewport").gameObject;
ViewportContent = mTransform.Find("resonance_scroll/Viewport/Content").gameObject;
}
}
}
