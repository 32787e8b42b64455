//本文件是脚本工具自动生成的,请不要直接修改此文件!
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
     /// <summary>
     /// Binds a group entry from paths relative to its own transform. The top_bg_img button parents
     /// show_btn, hide_btn and group_name_txt, and magic_weapon_group is a separate Image beside
     /// it.
     /// </summary>
     public class MagicWeaponGroupItemComponent : ComponentBase
     {
[UnityEngine.HideInInspector]
public S3Button top_bg_img;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image show_btn;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image hide_btn;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image magic_weapon_group;
[UnityEngine.HideInInspector]
public UnityEngine.UI.Text group_name_txt;
public MagicWeaponGroupItemComponent(UnityEngine.Transform transform) : base(transform)
{
top_bg_img = mTransform.Find("top_bg_img").GetComponent<S3Button>();
show_btn = mTransform.Find("top_bg_img/show_btn").GetComponent<UnityEngine.UI.Image>();
hide_btn = mTransform.Find("top_bg_img/hide_btn").GetComponent<UnityEngine.UI.Image>();
magic_weapon_group = mTransform.Find("magic_weapon_group").GetComponent<UnityEngine.UI.Image>();
group_name_txt = mTransform.Find("top_bg_img/group_name_txt").GetComponent<UnityEngine.UI.Text>();
}
}
}
