/*
 * Binds the widgets of one bag slot by hierarchy path. Everything except bg lives under the All
 * node, so hiding all hides the whole slot while leaving bg visible.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
  //Automatic
  public class BagPropItemComponent : ComponentBase
  {
    [HideInInspector]
    public UnityEngine.UI.Image quaBg;
    [HideInInspector]
    public UnityEngine.UI.Image hD;
    [HideInInspector]
    public UnityEngine.UI.Text prizeNum;
    [HideInInspector]
    public HotUpdate.UIExtern.S3Button prizeIcon;
    [HideInInspector]
    public UnityEngine.UI.Text quaTxt;
    [HideInInspector]
    public UnityEngine.UI.Text actor_Qua;
    [HideInInspector]
    public GameObject all;//AutoGenerate.Script_InitFindObjectEndMark
    [HideInInspector]
    public Image bg;

    /// <summary>
    /// Transform.Find returns null for a missing path, so a renamed child makes that line throw.
    /// PrizeIcon is bound as an S3Button, because BagPropItem hooks its click.
    /// </summary>
    public BagPropItemComponent(Transform transform) : base(transform)
    {
      prizeIcon = mTransform.Find("All/PrizeIcon").GetComponent<HotUpdate.UIExtern.S3Button>();
      bg = mTransform.Find("bg").GetComponent<Image>();
      quaBg = mTransform.Find("All/QuaBg").GetComponent<Image>();
      hD = mTransform.Find("All/HD").GetComponent<Image>();
      prizeNum = mTransform.Find("All/PrizeNum").GetComponent<Text>();
      quaTxt = mTransform.Find("All/QuaTxt").GetComponent<Text>();
      actor_Qua = mTransform.Find("All/Actor_Qua").GetComponent<Text>();
      all = mTransform.Find("All").gameObject;
    }
  }
}
