//本文件是脚本工具自动生成的,请不要直接修改此文件!
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
     /// <summary>
     /// Binds the detail panel's controls to fields by looking up fixed child paths under the
     /// transform given to the constructor, so later code reads them without searching the
     /// hierarchy again. Every lookup starts from the inherited mTransform, which the constructor
     /// body can use only after base(transform) has run. No field depends on another, so the lookup
     /// lines may be reordered freely. Under MainArea the panel splits into a toggle_group header
     /// with star_lab and resonance_lab, an attribute_scroll list of basic, passive and ascending
     /// blocks, and a bottom_group with the upgrade button, auto toggle and cost scroll.
     /// </summary>
     public class MagicWeaponDetailsComponent : ComponentBase
     {
[UnityEngine.HideInInspector]
public S3Button mask;
[UnityEngine.HideInInspector]
public S3Button close_btn;
[UnityEngine.HideInInspector]
public S3Button previous_btn;
[UnityEngine.HideInInspector]
public S3Button next_btn;
[UnityEngine.HideInInspector]
public S3Button upgrade_btn;
/// <summary>
/// Found directly under cost_scroll/Viewport, next to the Content object held in ViewportContent
/// rather than inside it.
/// </summary>
[UnityEngine.HideInInspector]
public S3Button cost_item;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image star_lab;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image resonance_hd;
/// <summary>
/// Only the selece_img under resonance_lab; the child with the same name under star_lab is kept in
/// star_labSelece_imgI.
/// </summary>
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image selece_img;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image resonance_lab;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image full_img;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image background;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image cost_icon_img;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image ascending_attribute_bg_img;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image passive_attribute_bg_img;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image star_hd;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image di;
/// <summary>
/// The Viewport of attribute_scroll; the Viewport of cost_scroll is a different object, held in
/// cost_scrollViewport.
/// </summary>
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image viewport;
/// <summary>
/// The point_img inside basic_attribute_bg_img; the passive and ascending blocks each have their
/// own point_img, held in the fields ending in Point_imgI.
/// </summary>
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image point_img;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image attribute_scroll;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image basic_attribute_bg_img;
/// <summary>
/// The field name joins parent and child so it does not clash with point_img; star_labSelece_imgI
/// and ascending_attribute_bg_imgPoint_imgI follow the same scheme.
/// </summary>
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image passive_attribute_bg_imgPoint_imgI;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image star_labSelece_imgI;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image ascending_attribute_bg_imgPoint_imgI;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text attribute_txt;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text auto_txt;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text full_txt;
/// <summary>
/// Only the des_txt of the basic block; the passive and ascending descriptions are in the fields
/// ending in Des_txtT.
/// </summary>
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text des_txt;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text cost_num_txt;
/// <summary>
/// MainArea/title_txt itself, not the title_txt children of the three attribute blocks, which are
/// the fields ending in Title_txtT.
/// </summary>
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text title_txt;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text upgrade_btn_txt;
/// <summary>
/// The Txt child of resonance_lab; the Txt child of star_lab is star_labTxtT.
/// </summary>
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text txt;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text star_labTxtT;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text ascending_attribute_bg_imgTitle_txtT;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text passive_attribute_bg_imgDes_txtT;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text passive_attribute_bg_imgTitle_txtT;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text basic_attribute_bg_imgTitle_txtT;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text ascending_attribute_bg_imgDes_txtT;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject mainArea;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject magicWeaponItem;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject basic_attribute_group;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject auto_group;
/// <summary>
/// Content of attribute_scroll; the Content of cost_scroll is ViewportContent.
/// </summary>
[UnityEngine.HideInInspector]
public UnityEngine.GameObject content;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject cost_scroll;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject bottom_group;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject ascending_attribute_group;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject passive_attribute_group;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject auto_toggle;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject cost_scrollViewport;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject ViewportContent;
/// <summary>
/// Taken from the same toggle_group object that parents star_lab and resonance_lab.
/// </summary>
[UnityEngine.HideInInspector]
public ToggleGroupEX toggle_group;
/// <summary>
/// Each child is found by Transform.Find with a slash-separated path relative to mTransform. If no
/// child matches a path, Find returns null, and calling GetComponent or gameObject on that null
/// throws, so construction stops with an exception.
/// </summary>
public MagicWeaponDetailsComponent(UnityEngine.Transform transform) : base(transform)
{
// Mask is the only child looked up outside MainArea; it sits directly under the root transform.
mask = mTransform.Find("Mask").GetComponent<S3Button>();
close_btn = mTransform.Find("MainArea/close_btn").GetComponent<S3Button>();
previous_btn = mTransform.Find("MainArea/previous_btn").GetComponent<S3Button>();
next_btn = mTransform.Find("MainArea/next_btn").GetComponent<S3Button>();
upgrade_btn = mTransform.Find("MainArea/bottom_group/upgrade_btn").GetComponent<S3Button>();
cost_item = mTransform.Find("MainArea/bottom_group/cost_scroll/Viewport/cost_item").GetComponent<S3Button>();
// If the child exists but lacks the requested component, GetComponent returns null. The field then
// stays null with no exception here and fails only when first used.
star_lab = mTransform.Find("MainArea/toggle_group/star_lab").GetComponent<UnityEngine.UI.Image>();
resonance_hd = mTransform.Find("MainArea/toggle_group/resonance_lab/resonance_hd").GetComponent<UnityEngine.UI.Image>();
selece_img = mTransform.Find("MainArea/toggle_group/resonance_lab/selece_img").GetComponent<UnityEngine.UI.Image>();
resonance_lab = mTransform.Find("MainArea/toggle_group/resonance_lab").GetComponent<UnityEngine.UI.Image>();
full_img = mTransform.Find("MainArea/bottom_group/full_img").GetComponent<UnityEngine.UI.Image>();
// Path segments are case-sensitive: the hierarchy uses Background, while the field is lower case.
background = mTransform.Find("MainArea/bottom_group/auto_group/auto_toggle/Background").GetComponent<UnityEngine.UI.Image>();
cost_icon_img = mTransform.Find("MainArea/bottom_group/cost_scroll/Viewport/cost_item/cost_icon_img").GetComponent<UnityEngine.UI.Image>();
ascending_attribute_bg_img = mTransform.Find("MainArea/attribute_scroll/Viewport/Content/ascending_attribute_bg_img").GetComponent<UnityEngine.UI.Image>();
passive_attribute_bg_img = mTransform.Find("MainArea/attribute_scroll/Viewport/Content/passive_attribute_bg_img").GetComponent<UnityEngine.UI.Image>();
star_hd = mTransform.Find("MainArea/toggle_group/star_lab/star_hd").GetComponent<UnityEngine.UI.Image>();
di = mTransform.Find("MainArea/di").GetComponent<UnityEngine.UI.Image>();
viewport = mTransform.Find("MainArea/attribute_scroll/Viewport").GetComponent<UnityEngine.UI.Image>();
point_img = mTransform.Find("MainArea/attribute_scroll/Viewport/Content/basic_attribute_bg_img/point_img").GetComponent<UnityEngine.UI.Image>();
attribute_scroll = mTransform.Find("MainArea/attribute_scroll").GetComponent<UnityEngine.UI.Image>();
basic_attribute_bg_img = mTransform.Find("MainArea/attribute_scroll/Viewport/Content/basic_attribute_bg_img").GetComponent<UnityEngine.UI.Image>();
passive_attribute_bg_imgPoint_imgI = mTransform.Find("MainArea/attribute_scroll/Viewport/Content/passive_attribute_bg_img/point_img").GetComponent<UnityEngine.UI.Image>();
star_labSelece_imgI = mTransform.Find("MainArea/toggle_group/star_lab/selece_img").GetComponent<UnityEngine.UI.Image>();
ascending_attribute_bg_imgPoint_imgI = mTransform.Find("MainArea/attribute_scroll/Viewport/Content/ascending_attribute_bg_img/point_img").GetComponent<UnityEngine.UI.Image>();
attribute_txt = mTransform.Find("MainArea/attribute_txt").GetComponent<UnityEngine.UI.Text>();
auto_txt = mTransform.Find("MainArea/bottom_group/auto_group/auto_txt").GetComponent<UnityEngine.UI.Text>();
full_txt = mTransform.Find("MainArea/bottom_group/full_img/full_txt").GetComponent<UnityEngine.UI.Text>();
des_txt = mTransform.Find("MainArea/attribute_scroll/Viewport/Content/basic_attribute_bg_img/des_txt").GetComponent<UnityEngine.UI.Text>();
cost_num_txt = mTransform.Find("MainArea/bottom_group/cost_scroll/Viewport/cost_item/cost_num_txt").GetComponent<UnityEngine.UI.Text>();
title_txt = mTransform.Find("MainArea/title_txt").GetComponent<UnityEngine.UI.Text>();
upgrade_btn_txt = mTransform.Find("MainArea/bottom_group/upgrade_btn/upgrade_btn_txt").GetComponent<UnityEngine.UI.Text>();
txt = mTransform.Find("MainArea/toggle_group/resonance_lab/Txt").GetComponent<UnityEngine.UI.Text>();
star_labTxtT = mTransform.Find("MainArea/toggle_group/star_lab/Txt").GetComponent<UnityEngine.UI.Text>();
ascending_attribute_bg_imgTitle_txtT = mTransform.Find("MainArea/attribute_scroll/Viewport/Content/ascending_attribute_bg_img/title_txt").GetComponent<UnityEngine.UI.Text>();
passive_attribute_bg_imgDes_txtT = mTransform.Find("MainArea/attribute_scroll/Viewport/Content/passive_attribute_bg_img/des_txt").GetComponent<UnityEngine.UI.Text>();
passive_attribute_bg_imgTitle_txtT = mTransform.Find("MainArea/attribute_scroll/Viewport/Content/passive_attribute_bg_img/title_txt").GetComponent<UnityEngine.UI.Text>();
basic_attribute_bg_imgTitle_txtT = mTransform.Find("MainArea/attribute_scroll/Viewport/Content/basic_attribute_bg_img/title_txt").GetComponent<UnityEngine.UI.Text>();
ascending_attribute_bg_imgDes_txtT = mTransform.Find("MainArea/attribute_scroll/Viewport/Content/ascending_attribute_bg_img/des_txt").GetComponent<UnityEngine.UI.Text>();
// From here on only the GameObject is kept, so these lines need no particular component on the
// child, but a missing child still throws.
mainArea = mTransform.Find("MainArea").gameObject;
magicWeaponItem = mTransform.Find("MainArea/MagicWeaponItem").gameObject;
basic_attribute_group = mTransform.Find("MainArea/attribute_scroll/Viewport/Content/basic_attribute_group").gameObject;
auto_group = mTransform.Find("MainArea/bottom_group/auto_group").gameObject;
content = mTransform.Find("MainArea/attribute_scroll/Viewport/Content").gameObject;
cost_scroll = mTransform.Find("MainArea/bottom_group/cost_scroll").gameObject;
bottom_group = mTransform.Find("MainArea/bottom_group").gameObject;
ascending_attribute_group = mTransform.Find("MainArea/attribute_scroll/Viewport/Content/ascending_attribute_group").gameObject;
passive_attribute_group = mTransform.Find("MainArea/attribute_scroll/Viewport/Content/passive_attribute_group").gameObject;
auto_toggle = mTransform.Find("MainArea/bottom_group/auto_group/auto_toggle").gameObject;
cost_scrollViewport = mTransform.Find("MainArea/bottom_group/cost_scroll/Viewport").gameObject;
ViewportContent = mTransform.Find("MainArea/bottom_group/cost_scroll/Viewport/Content").gameObject;
toggle_group = mTransform.Find("MainArea/toggle_group").GetComponent<ToggleGroupEX>();
}
}
}
