/*
 * Resolves the enter-game panel's buttons, images and labels from the prefab hierarchy so screen
 * logic can wire clicks and set texts through public fields. Every reference is looked up once, in
 * the constructor, relative to mTransform.
 */
using UnityEngine;
using AOT;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using UnityEngine.Playables;
using HotUpdate.Play;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
[AddComponentMenu("")]
public class EnterGameComponent : ComponentBase
{
        [HideInInspector] public S3Button notice_btn;
        [HideInInspector] public S3Button change_server_btn;
        [HideInInspector] public S3Button start_btn;
        [HideInInspector] public Image server_status_img;
        [HideInInspector] public Image privacy_toggle;
        [HideInInspector] public Text notice_txt;
        [HideInInspector] public Text server_name_txt;
        [HideInInspector] public Text change_server_txt;
        [HideInInspector] public Text start_txt;
        [HideInInspector] public Text privacy_txt;
        [HideInInspector] public GameObject adapt_panel;

    /// <summary>
    /// Each label path runs through its parent button or toggle, so moving a label in the prefab
    /// means changing the matching path here as well as its parent's.
    /// </summary>
    public EnterGameComponent(Transform transform) : base(transform)
    {
        // If a node is missing, Find returns null and the chained GetComponent call throws, so the
        // constructor fails on the first path that no longer matches the prefab.
        notice_btn = mTransform.Find("adapt_panel/notice_btn").GetComponent<S3Button>();
        change_server_btn = mTransform.Find("adapt_panel/change_server_btn").GetComponent<S3Button>();
        start_btn = mTransform.Find("adapt_panel/start_btn").GetComponent<S3Button>();
        server_status_img = mTransform.Find("adapt_panel/change_server_btn/server_status_img").GetComponent<Image>();
        privacy_toggle = mTransform.Find("adapt_panel/privacy_toggle").GetComponent<Image>();
        notice_txt = mTransform.Find("adapt_panel/notice_btn/notice_txt").GetComponent<Text>();
        server_name_txt = mTransform.Find("adapt_panel/change_server_btn/server_name_txt").GetComponent<Text>();
        change_server_txt = mTransform.Find("adapt_panel/change_server_btn/change_server_txt").GetComponent<Text>();
        start_txt = mTransform.Find("adapt_panel/start_btn/start_txt").GetComponent<Text>();
        privacy_txt = mTransform.Find("adapt_panel/privacy_toggle/privacy_txt").GetComponent<Text>();
        adapt_panel = mTransform.Find("adapt_panel").gameObject;
    }
}

}
