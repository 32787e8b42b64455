/*
 * Fetches the defeat panel's button, images, texts and content node from the root transform when
 * the object is constructed. Every path except Mark runs through the Container node.
 */
using HotUpdate;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
//此文件为自动生成文件，不可编辑！！！
namespace HotUpdate.Play
{
    public class MainDungeonDefeatComponent : ComponentBase
    {
        [HideInInspector] public S3Button mark;
        [HideInInspector] public Image light;
        [HideInInspector] public Image strongWay;
        [HideInInspector] public Text flag_txt;
        [HideInInspector] public Text quitTxt;
        [HideInInspector] public Text name;
        [HideInInspector] public GameObject content;

        public MainDungeonDefeatComponent(Transform transform):base(transform)
        {
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            light = mTransform.Find("Container/Light").GetComponent<Image>();
            strongWay = mTransform.Find("Container/StrongWay").GetComponent<Image>();
            flag_txt = mTransform.Find("Container/Image/flag_txt").GetComponent<Text>();
            quitTxt = mTransform.Find("Container/QuitTxt").GetComponent<Text>();
            name = mTransform.Find("Container/Image/name").GetComponent<Text>();
             // Content is looked up beneath StrongWay, the same node whose Image is stored in
             // strongWay, so the two fields refer to a parent and its child.
             content = mTransform.Find("Container/StrongWay/Content").gameObject;
        }


    }
}
