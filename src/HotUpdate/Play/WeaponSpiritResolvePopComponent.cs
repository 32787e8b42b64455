/*
 * Binds the weapon spirit resolve popup's buttons, texts and panel images to fields, using paths
 * under the popup root. Mask is the only node resolved outside Container. Every other widget,
 * including the scroll view held as an Image, lives inside it.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
public class WeaponSpiritResolvePopComponent : ComponentBase
{
    // 背景按钮
    [HideInInspector] public S3Button mask;
    [HideInInspector] public S3Button close_btn;
    // 兵魂分解
    [HideInInspector] public S3Button resolve_btn;
    // 全选按钮
    [HideInInspector] public S3Button select_all_btn;
    /// <summary>
    /// The Container node itself, parent of every other resolved widget except Mask.
    /// </summary>
    [HideInInspector] public Image container;
    // 滚动视图
    [HideInInspector] public Image resolve_scroll;
    // 兵魂分解
    [HideInInspector] public Text resolve_btn_txt;
    // 全选文本
    [HideInInspector] public Text select_all_btn_txt;
    [HideInInspector] public Text title_txt;

    public WeaponSpiritResolvePopComponent(Transform transform) : base(transform)
    {
        // Fetched as an S3Button from the root-level Mask node, so that node must carry the button
        // component for the field to be non-null.
        mask = mTransform.Find("Mask").GetComponent<S3Button>();
        close_btn = mTransform.Find("Container/close_btn").GetComponent<S3Button>();
        resolve_btn = mTransform.Find("Container/resolve_btn").GetComponent<S3Button>();
        select_all_btn = mTransform.Find("Container/select_all_btn").GetComponent<S3Button>();
        container = mTransform.Find("Container").GetComponent<Image>();
        resolve_scroll = mTransform.Find("Container/resolve_scroll").GetComponent<Image>();
        // Both text fields are children of their buttons: resolve_btn_txt in resolve_btn and
        // select_all_btn_txt in select_all_btn.
        resolve_btn_txt = mTransform.Find("Container/resolve_btn/resolve_btn_txt").GetComponent<Text>();
        select_all_btn_txt = mTransform.Find("Container/select_all_btn/select_all_btn_txt").GetComponent<Text>();
        title_txt = mTransform.Find("Container/title_txt").GetComponent<Text>();
    }
}
}
