//本文件是脚本工具自动生成的,请不要直接修改此文件!
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
     /// <summary>
     /// Fetches the fetter screen's MainArea and the Viewport and Content of its
     /// fetter_group_scroll as plain GameObjects, using fixed paths from the inherited mTransform.
     /// Any missing path throws during construction.
     /// </summary>
     public class MagicWeaponFetterComponent : ComponentBase
     {
[UnityEngine.HideInInspector]
public GameObject mainArea;
[UnityEngine.HideInInspector]
public GameObject fetter_group_scroll;
[UnityEngine.HideInInspector]
public GameObject viewport;
[UnityEngine.HideInInspector]
public GameObject content;
public MagicWeaponFetterComponent(UnityEngine.Transform transform) : base(transform)
{
mainArea = mTransform.Find("MainArea").gameObject;
fetter_group_scroll = mTransform.Find("MainArea/fetter_group_scroll").gameObject;
viewport = mTransform.Find("MainArea/fetter_group_scroll/Viewport").gameObject;
content = mTransform.Find("MainArea/fetter_group_scroll/Viewport/Content").gameObject;
}
}
}
