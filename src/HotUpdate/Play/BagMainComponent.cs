/*
 * Binds the bag window frame: the mask button, the PopArea panel with its close button, the title
 * and its underline, and the content container under PopArea/mask. All of them are looked up by
 * hierarchy path.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
  //Automatic
  public class BagMainComponent : ComponentBase
  {
    [HideInInspector]
    public HotUpdate.UIExtern.S3Button mask_btn;
    [HideInInspector]
    public Image popArea;
    [HideInInspector]
    public HotUpdate.UIExtern.S3Button close;
    [HideInInspector]
    public Image line;
    [HideInInspector]
    public Text title_txt;
    [HideInInspector]
    public GameObject mask;
    [HideInInspector]
    public GameObject content;

    public BagMainComponent(Transform transform) : base(transform)
    {
      // Most of the elements are children of PopArea, so moving or renaming that node breaks most
      // of the lookups below.
      mask_btn = mTransform.Find("mask_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
      close = mTransform.Find("PopArea/close").GetComponent<HotUpdate.UIExtern.S3Button>();
      popArea = mTransform.Find("PopArea").GetComponent<Image>();
      line = mTransform.Find("PopArea/title_txt/line").GetComponent<Image>();
      title_txt = mTransform.Find("PopArea/title_txt").GetComponent<Text>();
      mask = mTransform.Find("PopArea/mask").gameObject;
      content = mTransform.Find("PopArea/mask/content").gameObject;
    }
  }
}
