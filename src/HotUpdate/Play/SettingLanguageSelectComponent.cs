/*
 * Binds the language picker. The constructor resolves Mask as an S3Button and resolves MainArea
 * and MainArea/LanguageList as GameObjects under the inherited mTransform, exposing all three as
 * public fields. A missing path throws during construction.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = System.Random;
using Object = System.Object;
using Type = System.Type;
using HotUpdate.UIExtern;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace HotUpdate.Play
{
  public class SettingLanguageSelectComponent : ComponentBase
  {
    [HideInInspector]
    public HotUpdate.UIExtern.S3Button mask;
    [HideInInspector]
    public UnityEngine.GameObject mainArea;
    [HideInInspector]
    public UnityEngine.GameObject languageList;
    public SettingLanguageSelectComponent(Transform transform) : base(transform)
    {
      mask = mTransform.Find("Mask").GetComponent<HotUpdate.UIExtern.S3Button>();
      mainArea = mTransform.Find("MainArea").gameObject;
      languageList = mTransform.Find("MainArea/LanguageList").gameObject;
    }
  }
}
