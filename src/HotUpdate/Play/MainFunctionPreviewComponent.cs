/*
 * Resolves the preview panel's icon, the hd image and the description text under MainArea, and
 * keeps MainArea itself as a GameObject.
 */
using HotUpdate;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
//此文件为自动生成文件，不可编辑！！！
namespace HotUpdate.Play
{
    public class MainFunctionPreviewComponent : ComponentBase
    {
        [HideInInspector] public Image task_icon_img;
        [HideInInspector] public Image hd;
        [HideInInspector] public Text task_des_text;
        [HideInInspector] public GameObject mainArea;

        public MainFunctionPreviewComponent(Transform transform):base(transform)
        {
            task_icon_img = mTransform.Find("MainArea/task_icon_img").GetComponent<Image>();
            hd = mTransform.Find("MainArea/hd").GetComponent<Image>();
            task_des_text = mTransform.Find("MainArea/task_des_text").GetComponent<Text>();
             // MainArea is the shared parent of the three paths above.
             mainArea = mTransform.Find("MainArea").gameObject;
        }


    }
}
