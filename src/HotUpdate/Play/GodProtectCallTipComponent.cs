/*
 * Binds a tip view's background, icon, image and label to fields by looking each up once, by path,
 * under mTransform in the constructor; the later three paths run through Bg_Img.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
 
namespace HotUpdate.Play
{
    public class GodProtectCallTipComponent: ComponentBase
    {
        [HideInInspector] public UnityEngine.UI.Image bg_Img;
        [HideInInspector] public UnityEngine.UI.Image icon_Img;
        [HideInInspector] public UnityEngine.UI.Image txt_Img;
        [HideInInspector] public UnityEngine.UI.Text txt_Tip;
    	public GodProtectCallTipComponent(Transform transform) : base(transform)
        {
            bg_Img = mTransform.Find("Bg_Img").GetComponent<UnityEngine.UI.Image>();
            icon_Img = mTransform.Find("Bg_Img/Icon_Img").GetComponent<UnityEngine.UI.Image>();
            txt_Img = mTransform.Find("Bg_Img/Txt_Img").GetComponent<UnityEngine.UI.Image>();
            // txt_Tip is nested two levels down, so renaming Bg_Img or Txt_Img breaks it too.
            txt_Tip = mTransform.Find("Bg_Img/Txt_Img/Txt_Tip").GetComponent<UnityEngine.UI.Text>();
    	}
    }
}
