/*
 * Finds the debug panel's buttons, images and texts under the given root by fixed child paths. It
 * keeps them in public fields that are hidden from the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class DebugComponent : ComponentBase
    {
        [HideInInspector] public HotUpdate.UIExtern.S3Button open_btn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button auto_btn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button send_btn;
        [HideInInspector] public Image cmd_group;
        [HideInInspector] public Image cmd_input;
        [HideInInspector] public Image pos_group;
        [HideInInspector] public Text open_txt;
        [HideInInspector] public Text auto_txt;
        [HideInInspector] public Text content;
        [HideInInspector] public Text input_txt;
        [HideInInspector] public Text pos_txt;

        /// <summary>
        /// Paths are relative to mTransform from the base class; if a path matches no child, Find
        /// returns null and the GetComponent call throws, so a renamed or moved child in the panel
        /// needs its path changed here.
        /// </summary>
        public DebugComponent(Transform transform) : base(transform)
        {
            open_btn = mTransform.Find("open_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            auto_btn = mTransform.Find("auto_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            send_btn = mTransform.Find("cmd_group/send_btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            cmd_group = mTransform.Find("cmd_group").GetComponent<Image>();
            cmd_input = mTransform.Find("cmd_group/cmd_input").GetComponent<Image>();
            pos_group = mTransform.Find("pos_group").GetComponent<Image>();
            open_txt = mTransform.Find("open_btn/open_txt").GetComponent<Text>();
            auto_txt = mTransform.Find("auto_btn/auto_txt").GetComponent<Text>();
            content = mTransform.Find("cmd_group/ScrollView/Viewport/Content ").GetComponent<Text>();
            input_txt = mTransform.Find("cmd_group/cmd_input/input_txt").GetComponent<Text>();
            pos_txt = mTransform.Find("pos_group/pos_txt").GetComponent<Text>();

        }
    }
}
