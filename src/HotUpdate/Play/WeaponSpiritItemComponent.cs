/*
 * Binds one weapon spirit list entry to typed fields. The constructor resolves each image and text
 * from paths relative to the entry's own root, so the same class works for any copy of that
 * hierarchy. Most nodes are direct children. race_icon_img, actor_img, level_txt and star_txt sit
 * one level down inside their background images.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
public class WeaponSpiritItemComponent : ComponentBase
{
    /// <summary>
    /// Direct child named qua_img, the first lookup the constructor makes.
    /// </summary>
    [HideInInspector] public Image qua_img;
    // 装备选中背景图
    [HideInInspector] public Image select_img;
    [HideInInspector] public Image icon_img;
    // 等级背景图
    [HideInInspector] public Image level_bg_img;
    // 星级背景图
    [HideInInspector] public Image star_bg_img;
    // 兵魂职业背景图
    [HideInInspector] public Image race_bg_img;
    // 兵魂职业图标
    [HideInInspector] public Image race_icon_img;
    // 兵魂使用者背景图
    [HideInInspector] public Image actor_bg_img;
    // 兵魂使用者图标
    [HideInInspector] public Image actor_img;
    // 选中的高亮
    [HideInInspector] public Image hd;
    /// <summary>
    /// Direct child named mask, fetched as an Image.
    /// </summary>
    [HideInInspector] public Image mask;
    // 已获得
    [HideInInspector] public Image get_img;
    // 等級文本
    [HideInInspector] public Text level_txt;
    // 星級文本
    [HideInInspector] public Text star_txt;
    // 兵魂数量
    [HideInInspector] public Text count_txt;

    /// <summary>
    /// Every path is local to the passed Transform. A missing node makes Find return null and the
    /// GetComponent call throw, so construction fails.
    /// </summary>
    public WeaponSpiritItemComponent(Transform transform) : base(transform)
    {
        qua_img = mTransform.Find("qua_img").GetComponent<Image>();
        select_img = mTransform.Find("select_img").GetComponent<Image>();
        icon_img = mTransform.Find("icon_img").GetComponent<Image>();
        level_bg_img = mTransform.Find("level_bg_img").GetComponent<Image>();
        star_bg_img = mTransform.Find("star_bg_img").GetComponent<Image>();
        race_bg_img = mTransform.Find("race_bg_img").GetComponent<Image>();
        // Nested under race_bg_img; actor_img is nested under actor_bg_img the same way.
        race_icon_img = mTransform.Find("race_bg_img/race_icon_img").GetComponent<Image>();
        actor_bg_img = mTransform.Find("actor_bg_img").GetComponent<Image>();
        actor_img = mTransform.Find("actor_bg_img/actor_img").GetComponent<Image>();
        hd = mTransform.Find("hd").GetComponent<Image>();
        mask = mTransform.Find("mask").GetComponent<Image>();
        get_img = mTransform.Find("get_img").GetComponent<Image>();
        level_txt = mTransform.Find("level_bg_img/level_txt").GetComponent<Text>();
        star_txt = mTransform.Find("star_bg_img/star_txt").GetComponent<Text>();
        count_txt = mTransform.Find("count_txt").GetComponent<Text>();
    }
}
}
