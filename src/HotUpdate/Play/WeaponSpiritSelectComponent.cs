/*
 * Binds the weapon spirit selection popup's widgets to fields using paths under its root. Mark is
 * looked up at root level and the rest under MainArea/Container. The scroll view and MainArea are
 * stored as GameObjects, so their lookups only need the nodes to exist.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
public class WeaponSpiritSelectComponent : ComponentBase
{
    /// <summary>
    /// Taken from the root-level Mark node, the one button found outside MainArea.
    /// </summary>
    [HideInInspector] public S3Button mark;
    [HideInInspector] public S3Button wear_btn;
    [HideInInspector] public S3Button close_btn;
    [HideInInspector] public S3Button close_txt;
    // 职业图片
    [HideInInspector] public Image race_img;
    [HideInInspector] public Text wear_btn_txt;
    [HideInInspector] public Text title_txt;
    // 兵魂选择界面 为空提示
    [HideInInspector] public Text empty_txt;
    [HideInInspector] public GameObject mainArea;
    /// <summary>
    /// Stored as a GameObject, not a ScrollRect, so no component is checked when it is found.
    /// </summary>
    [HideInInspector] public GameObject weapon_spirit_scroll;

    public WeaponSpiritSelectComponent(Transform transform) : base(transform)
    {
        // Each lookup starts at the popup root. A missing node makes Find return null and the
        // constructor throw.
        mark = mTransform.Find("Mark").GetComponent<S3Button>();
        wear_btn = mTransform.Find("MainArea/Container/wear_btn").GetComponent<S3Button>();
        close_btn = mTransform.Find("MainArea/Container/close_btn").GetComponent<S3Button>();
        close_txt = mTransform.Find("MainArea/Container/close_txt").GetComponent<S3Button>();
        race_img = mTransform.Find("MainArea/Container/race_img").GetComponent<Image>();
        wear_btn_txt = mTransform.Find("MainArea/Container/wear_btn/wear_btn_txt").GetComponent<Text>();
        title_txt = mTransform.Find("MainArea/Container/title_txt").GetComponent<Text>();
        empty_txt = mTransform.Find("MainArea/Container/empty_txt").GetComponent<Text>();
        // MainArea is the common parent of every widget here except Mark.
        mainArea = mTransform.Find("MainArea").gameObject;
        weapon_spirit_scroll = mTransform.Find("MainArea/Container/weapon_spirit_scroll").gameObject;
    }
}
}
