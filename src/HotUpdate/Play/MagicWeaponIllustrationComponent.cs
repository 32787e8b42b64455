//本文件是脚本工具自动生成的,请不要直接修改此文件!
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
     /// <summary>
     /// Binds the illustration screen's MainArea and its magic_weapon_scroll. The scroll root is
     /// taken as an Image, while its Viewport and Content are kept as GameObjects, all found from
     /// fixed paths under mTransform.
     /// </summary>
     public class MagicWeaponIllustrationComponent : ComponentBase
     {
[UnityEngine.HideInInspector]
public UnityEngine.UI.Image magic_weapon_scroll;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject mainArea;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject viewport;
[UnityEngine.HideInInspector]
public UnityEngine.GameObject content;
public MagicWeaponIllustrationComponent(UnityEngine.Transform transform) : base(transform)
{
// Fetched as an Image on the scroll root, not as a scroll component.
magic_weapon_scroll = mTransform.Find("MainArea/magic_weapon_scroll").GetComponent<UnityEngine.UI.Image>();
mainArea = mTransform.Find("MainArea").gameObject;
viewport = mTransform.Find("MainArea/magic_weapon_scroll/Viewport").gameObject;
content = mTransform.Find("MainArea/magic_weapon_scroll/Viewport/Content").gameObject;
}
}
}
