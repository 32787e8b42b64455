/*
 * Binds the child widgets of an item tip popup to typed public fields. The constructor resolves
 * each child by its slash-separated hierarchy path under mTransform, which is inherited from
 * ComponentBase, and keeps the S3Button, Image, Text or GameObject it finds. Other code then reads
 * and writes these fields directly to fill in and toggle the popup. The tree is rooted at
 * BagEquipInfoGroup, with sub-groups for basic info, the Progress controls, the Cancel button and
 * the ItemWayScroller. Only Bg_Btn sits directly under the root.
 */
using System;
using UnityEngine;

namespace HotUpdate.Play
{
  //Automatic
  public class BagItemTipPopComponent : ComponentBase
  {
    [HideInInspector]
    public HotUpdate.UIExtern.S3Button bg_Btn;
    /// <summary>
    /// Text inside the GetFrom node of the itemWayScroller group.
    /// </summary>
    [HideInInspector]
    public UnityEngine.UI.Text fromTxt;//AutoGenerate.Script_InitFindObjectEndMark
    [HideInInspector]
    public HotUpdate.UIExtern.S3Button maxBtn;
    [HideInInspector]
    public HotUpdate.UIExtern.S3Button minBtn;
    /// <summary>
    /// Lives inside the progress group next to maxBtn, minBtn, useNum and volume_slider, and its
    /// label is ways_txt2.
    /// </summary>
    [HideInInspector]
    public HotUpdate.UIExtern.S3Button ways_Btn2;
    [HideInInspector]
    public HotUpdate.UIExtern.S3Button cancelBtn;
    [HideInInspector]
    public GameObject cancel;
    /// <summary>
    /// The icon is a child of the quality frame and propNum is a child of the icon, so hiding the
    /// frame or the icon also hides what is nested beneath it.
    /// </summary>
    [HideInInspector]
    public UnityEngine.UI.Image bagEquipIcon_Ima;
    [HideInInspector]
    public UnityEngine.UI.Image bagEquipDi_Ima;
    [HideInInspector]
    public UnityEngine.UI.Image bagEquipQuality_Ima;
    [HideInInspector]
    public UnityEngine.UI.Image bagTitleQuality_Ima;
    [HideInInspector]
    public UnityEngine.UI.Text bagBaseAttrTitle_Txt;
    [HideInInspector]
    public UnityEngine.UI.Text bagBaseAttrDes_Txt;
    [HideInInspector]
    public UnityEngine.UI.Text bagPosition_Txt;
    [HideInInspector]
    public UnityEngine.UI.Text ways_txt2;
    [HideInInspector]
    public UnityEngine.UI.Text bagPositionDes_Txt;
    [HideInInspector]
    public UnityEngine.UI.Text useNum;
    [HideInInspector]
    public UnityEngine.UI.Text propNum;
    [HideInInspector]
    public UnityEngine.UI.Text bagEquipTitle_Txt;
    /// <summary>
    /// Label child of cancelBtn, which sits under the cancel GameObject.
    /// </summary>
    [HideInInspector]
    public UnityEngine.UI.Text cancleBtnTxt;
    [HideInInspector]
    public GameObject progress;
    [HideInInspector]
    public GameObject volume_slider;
    [HideInInspector]
    public GameObject bagBasicInfo;
    [HideInInspector]
    public GameObject bagEquipInfoGroup;
    [HideInInspector]
    public GameObject itemWayScroller;

    /// <summary>
    /// Transform.Find returns null for a path that does not exist, so GetComponent or .gameObject
    /// on that line throws. Every path here must match the prefab hierarchy exactly, including
    /// case, as in the lowercase bagBasicInfo segment.
    /// </summary>
    public BagItemTipPopComponent(Transform transform) : base(transform)
    {
      bg_Btn = mTransform.Find("Bg_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
      fromTxt = mTransform.Find("BagEquipInfoGroup/ItemWayScroller/GetFrom/FromTxt").GetComponent<UnityEngine.UI.Text>();
      maxBtn = mTransform.Find("BagEquipInfoGroup/Progress/MaxBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
      minBtn = mTransform.Find("BagEquipInfoGroup/Progress/MinBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
      ways_Btn2 = mTransform.Find("BagEquipInfoGroup/Progress/Ways_Btn2").GetComponent<HotUpdate.UIExtern.S3Button>();
      cancel = mTransform.Find("BagEquipInfoGroup/Cancel").gameObject;
      cancelBtn = mTransform.Find("BagEquipInfoGroup/Cancel/CancelBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
      bagEquipIcon_Ima = mTransform.Find("BagEquipInfoGroup/bagBasicInfo/BagEquipQuality_Ima/BagEquipIcon_Ima").GetComponent<UnityEngine.UI.Image>();
      bagEquipDi_Ima = mTransform.Find("BagEquipInfoGroup/bagBasicInfo/BagEquipDi_Ima").GetComponent<UnityEngine.UI.Image>();
      bagEquipQuality_Ima = mTransform.Find("BagEquipInfoGroup/bagBasicInfo/BagEquipQuality_Ima").GetComponent<UnityEngine.UI.Image>();
      bagTitleQuality_Ima = mTransform.Find("BagEquipInfoGroup/bagBasicInfo/BagTitleQuality_Ima").GetComponent<UnityEngine.UI.Image>();
      bagBaseAttrTitle_Txt = mTransform.Find("BagEquipInfoGroup/BagBaseAttrTitle_Txt").GetComponent<UnityEngine.UI.Text>();
      bagBaseAttrDes_Txt = mTransform.Find("BagEquipInfoGroup/BagBaseAttrDes_Txt").GetComponent<UnityEngine.UI.Text>();
      bagPosition_Txt = mTransform.Find("BagEquipInfoGroup/bagBasicInfo/BagPositionDes_Txt/BagPosition_Txt").GetComponent<UnityEngine.UI.Text>();
      ways_txt2 = mTransform.Find("BagEquipInfoGroup/Progress/Ways_Btn2/Ways_txt2").GetComponent<UnityEngine.UI.Text>();
      bagPositionDes_Txt = mTransform.Find("BagEquipInfoGroup/bagBasicInfo/BagPositionDes_Txt").GetComponent<UnityEngine.UI.Text>();
      useNum = mTransform.Find("BagEquipInfoGroup/Progress/UseNum").GetComponent<UnityEngine.UI.Text>();
      propNum = mTransform.Find("BagEquipInfoGroup/bagBasicInfo/BagEquipQuality_Ima/BagEquipIcon_Ima/PropNum").GetComponent<UnityEngine.UI.Text>();
      bagEquipTitle_Txt = mTransform.Find("BagEquipInfoGroup/bagBasicInfo/BagEquipTitle_Txt").GetComponent<UnityEngine.UI.Text>();
      cancleBtnTxt = mTransform.Find("BagEquipInfoGroup/Cancel/CancelBtn/CancleBtnTxt").GetComponent<UnityEngine.UI.Text>();
      progress = mTransform.Find("BagEquipInfoGroup/Progress").gameObject;
      volume_slider = mTransform.Find("BagEquipInfoGroup/Progress/volume_slider").gameObject;
      bagBasicInfo = mTransform.Find("BagEquipInfoGroup/bagBasicInfo").gameObject;
      bagEquipInfoGroup = mTransform.Find("BagEquipInfoGroup").gameObject;
      itemWayScroller = mTransform.Find("BagEquipInfoGroup/ItemWayScroller").gameObject;
    }
  }
}
