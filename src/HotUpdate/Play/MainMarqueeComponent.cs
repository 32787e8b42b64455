/*
 * Gathers the marquee widgets under the Marquee node: background, sound icon, mask and scrolling
 * text. It also keeps Marquee itself as a GameObject.
 */
using HotUpdate;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
//此文件为自动生成文件，不可编辑！！！
namespace HotUpdate.Play
{
    public class MainMarqueeComponent : ComponentBase
    {
        [HideInInspector] public Image marqueeBg;
        [HideInInspector] public Image marqueeSound;
        [HideInInspector] public Image marqueeMask;
        [HideInInspector] public Text marqueeTxt;
        [HideInInspector] public GameObject marquee;

        public MainMarqueeComponent(Transform transform):base(transform)
        {
            marqueeBg = mTransform.Find("Marquee/MarqueeBg").GetComponent<Image>();
            marqueeSound = mTransform.Find("Marquee/MarqueeSound").GetComponent<Image>();
            marqueeMask = mTransform.Find("Marquee/MarqueeMask").GetComponent<Image>();
            // The text is a child of MarqueeMask, so its path must include the mask node.
            marqueeTxt = mTransform.Find("Marquee/MarqueeMask/MarqueeTxt").GetComponent<Text>();
             marquee = mTransform.Find("Marquee").gameObject;
        }


    }
}
