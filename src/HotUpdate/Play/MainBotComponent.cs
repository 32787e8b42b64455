/*
 * Looks up the bottom bar's close button, its background and image, and a group node, all in the
 * constructor by paths relative to mTransform.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MainBotComponent : ComponentBase
    {
        [UnityEngine.HideInInspector]
        public HotUpdate.UIExtern.S3Button closeBtn;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image bot_Bg;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image img;

        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image CloseBtnImgI;

        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject bottom_Group;



        public MainBotComponent(Transform transform) : base(transform)
        {
            closeBtn = mTransform.Find("CloseBtn").GetComponent<S3Button>();
            bot_Bg = mTransform.Find("Bot_Bg").GetComponent<Image>();
            // img and CloseBtnImgI resolve the same path, CloseBtn/img, so both fields refer to
            // one Image.
            img = mTransform.Find("CloseBtn/img").GetComponent<Image>();
            CloseBtnImgI = mTransform.Find("CloseBtn/img").GetComponent<Image>();
            bottom_Group = mTransform.Find("Bottom_Group").gameObject;
        }
    }
}
