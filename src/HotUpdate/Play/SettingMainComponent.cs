/*
 * Binds the settings window frame. The constructor resolves the help and close buttons, the
 * Contain image, the HD0 and HD1 images, the title text, both tab labels, the MainContain object
 * and the TypeGroup toggle group. Every path starts at MainContain under the inherited mTransform,
 * and the fields are public so code outside the class can read them. A missing child makes Find
 * return null, and the chained call then throws, so construction fails at the first absent path.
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
  public class SettingMainComponent : ComponentBase
  {
    [HideInInspector]
    public HotUpdate.UIExtern.S3Button help_Btn;
    [HideInInspector]
    public HotUpdate.UIExtern.S3Button close_Btn;
    [HideInInspector]
    public UnityEngine.UI.Image contain;
    [HideInInspector]
    public UnityEngine.UI.Image hD0;
    [HideInInspector]
    public UnityEngine.UI.Image hD1;
    [HideInInspector]
    public UnityEngine.UI.Text group_Txt;
    [HideInInspector]
    public UnityEngine.UI.Text txt;
    [HideInInspector]
    public UnityEngine.UI.Text RoleTab1TxtT;
    [HideInInspector]
    public UnityEngine.GameObject mainContain;
    [HideInInspector]
    public HotUpdate.UIExtern.ToggleGroupEX typeGroup;
    public SettingMainComponent(Transform transform) : base(transform)
    {
      help_Btn = mTransform.Find("MainContain/TopContainer/Top_Ima/Help_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
      close_Btn = mTransform.Find("MainContain/BotArea/BotGrp/Close_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
      contain = mTransform.Find("MainContain/Contain").GetComponent<UnityEngine.UI.Image>();
      hD0 = mTransform.Find("MainContain/BotArea/SelectGrp/Di/TypeGroup/RoleTab0/HD0").GetComponent<UnityEngine.UI.Image>();
      hD1 = mTransform.Find("MainContain/BotArea/SelectGrp/Di/TypeGroup/RoleTab1/HD1").GetComponent<UnityEngine.UI.Image>();
      group_Txt = mTransform.Find("MainContain/TopContainer/Top_Ima/Group_Txt").GetComponent<UnityEngine.UI.Text>();
      // txt and RoleTab1TxtT both point at a child named Txt, under RoleTab0 and RoleTab1
      // respectively, so only the path tells the two tab labels apart.
      txt = mTransform.Find("MainContain/BotArea/SelectGrp/Di/TypeGroup/RoleTab0/Txt").GetComponent<UnityEngine.UI.Text>();
      RoleTab1TxtT = mTransform.Find("MainContain/BotArea/SelectGrp/Di/TypeGroup/RoleTab1/Txt").GetComponent<UnityEngine.UI.Text>();
      mainContain = mTransform.Find("MainContain").gameObject;
      // TypeGroup is the parent of RoleTab0 and RoleTab1, whose images and labels are resolved
      // above.
      typeGroup = mTransform.Find("MainContain/BotArea/SelectGrp/Di/TypeGroup").GetComponent<HotUpdate.UIExtern.ToggleGroupEX>();
    }
  }
}
