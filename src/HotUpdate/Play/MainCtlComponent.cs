/*
 * Binds a control panel's prefab hierarchy to typed fields. The constructor passes the root
 * transform to the base class, then looks up each named descendant by a slash-separated path under
 * mTransform. For each node it keeps either the requested UI component or the bare GameObject.
 */
using HotUpdate;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
//此文件为自动生成文件，不可编辑！！！
namespace HotUpdate.Play
{
    public class MainCtlComponent : ComponentBase
    {
        [HideInInspector] public S3Button moveBg_Ima;
        [HideInInspector] public Image image;
        [HideInInspector] public Image moveCenter_Ima;
        [HideInInspector] public GameObject moveEff_Ima;
        [HideInInspector] public GameObject pointResponser;

        public MainCtlComponent(Transform transform):base(transform)
        {
            // Each lookup chains Find and GetComponent, so a renamed or missing node makes the
            // constructor throw, and every field after it stays unassigned.
            moveBg_Ima = mTransform.Find("MoveBg_Ima").GetComponent<S3Button>();
            image = mTransform.Find("MoveBg_Ima/MoveEff_Ima/Image").GetComponent<Image>();
            moveCenter_Ima = mTransform.Find("MoveBg_Ima/MoveCenter_Ima").GetComponent<Image>();
             moveEff_Ima = mTransform.Find("MoveBg_Ima/MoveEff_Ima").gameObject;
             pointResponser = mTransform.Find("PointResponser").gameObject;
        }


    }
}
