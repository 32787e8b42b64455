/*
 * Binds the weapon spirit screen's prefab hierarchy to typed fields so that other code can set
 * texts and images and wire buttons. The constructor passes the root Transform to ComponentBase,
 * then resolves every field from the inherited mTransform. Each lookup uses a slash-separated
 * child path, and most then call GetComponent for the field's type. The paths hang off three
 * places: MainArea (the detail panel, growth buttons and bag list), BotArea (close button and
 * career selection row) and the root itself for bg_img. Only the constructor exists here, so
 * nothing in this class reads or updates the widgets after they are found.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
/// <summary>
/// HideInInspector only keeps these public fields out of the Unity Inspector. Their values come
/// from the constructor lookups, not from anything set in the editor.
/// </summary>
public class WeaponSpiritComponent : ComponentBase
{
    // 成长功能区域 升级按钮
    [HideInInspector] public S3Button level_up_btn;
    // 兵魂分解
    [HideInInspector] public S3Button resolve_btn;
    // 成长功能区域 升星需要货币背景
    [HideInInspector] public S3Button star_up_currency_bg;
    // 成长功能区域 升星按钮
    [HideInInspector] public S3Button star_up_Btn;
    // 成长功能区域 升级需要货币背景
    [HideInInspector] public S3Button level_up_currency_bg;
    // 成长功能区域 装备按鈕
    [HideInInspector] public S3Button wear_btn;
    // 技能信息按钮
    [HideInInspector] public S3Button info_btn;
    /// <summary>
    /// Resolved from BotArea/Bot_Bg/Close_Btn, outside MainArea. The node's name is capitalised as
    /// Close_Btn, and Find matches names exactly.
    /// </summary>
    [HideInInspector] public S3Button close_Btn;
    // 货币背景
    [HideInInspector] public S3Button currency_bg_img;
    // 星级背景
    [HideInInspector] public Image star_bg_img;
    // 成长功能区域 升级按钮黑底
    [HideInInspector] public Image level_up_hd;
    // 成长板块 等级达到上限显示
    [HideInInspector] public Image level_up_max;
    /// <summary>
    /// The icon inside MainArea/TopContain/weapon_spririt_group. It is separate from the per-entry
    /// icon held by WeaponSpiritItemComponent.
    /// </summary>
    [HideInInspector] public Image icon_img;
    /// <summary>
    /// A child of the currency_bg_img button, beside gold_Txt.
    /// </summary>
    [HideInInspector] public Image currency_icon_img;
    // 成长功能区域 升级需要的货币图标
    [HideInInspector] public Image level_up_cost_img;
    // 成长功能区域 升星按钮黑底
    [HideInInspector] public Image star_up_hd;
    // 成长功能区域 装备黑底
    [HideInInspector] public Image wear_hd;
    // 成长板块 星级达到上限显示
    [HideInInspector] public Image star_up_max;
    /// <summary>
    /// The MainArea/Container node, parent of resolve_btn, the race sort widgets, bag_empty_txt and
    /// bag_scroll. It is fetched as an Image, so that node needs an Image component for the field
    /// to be non-null.
    /// </summary>
    [HideInInspector] public Image container;
    // 兵魂排序图标
    [HideInInspector] public Image race_sort_img;
    // 兵魂界面 为空提示
    [HideInInspector] public Image empty_img;
    // 职业选中按钮图片
    [HideInInspector] public Image select_Grp;
    // 职业按钮背景图
    [HideInInspector] public Image bg;
    // 职业选中高亮
    [HideInInspector] public Image selectLight_Ima;
    // 选中的高亮
    [HideInInspector] public Image hD;
    // 成长板块 升星消耗材料图标
    [HideInInspector] public Image star_up_cost_img;
    /// <summary>
    /// Sits inside MainArea/TopContain/skill_group next to info_btn and skill_title_txt.
    /// </summary>
    [HideInInspector] public Image skill_line;
    [HideInInspector] public Image bg_img;
    [HideInInspector] public Image level_bg_img;
    [HideInInspector] public Image race_bg_img;
    /// <summary>
    /// The outer skill_group node, read as an Image. The GameObject held by skill_groupSkill_group
    /// is a nested child with the same name.
    /// </summary>
    [HideInInspector] public Image skill_group;
    [HideInInspector] public Image title_bg_img;
    [HideInInspector] public Image race_img;
    /// <summary>
    /// Parent of title_bg_img, attr_title_txt, FightAttr, GrowthAttr and the AttrItem row.
    /// </summary>
    [HideInInspector] public Image attr_group;
    [HideInInspector] public Image wear_bg_img;
    /// <summary>
    /// The race_bg_img under skill_group, a different node from the one under weapon_spririt_group
    /// held by race_bg_img. The field name joins the parent and child node names.
    /// </summary>
    [HideInInspector] public Image skill_groupRace_bg_imgI;
    /// <summary>
    /// The race_img nested in skill_group/race_bg_img, as opposed to race_img under
    /// weapon_spririt_group.
    /// </summary>
    [HideInInspector] public Image race_bg_imgRace_imgI;
    [HideInInspector] public Image CareerHdHDI;
    [HideInInspector] public Image CareerHdHDI1;
    [HideInInspector] public Image CareerHdHDI2;
    [HideInInspector] public Image CareerHdHDI3;
    [HideInInspector] public Image CareerHdHDI4;
    [HideInInspector] public Image CareerHdHDI5;
    /// <summary>
    /// Label inside MainArea/Container/resolve_btn.
    /// </summary>
    [HideInInspector] public Text resolve_btn_txt;

    /// <summary>
    /// Under weapon_spririt_group, alongside qua_txt, icon_img and the level and star badges.
    /// </summary>
    [HideInInspector] public Text name_txt;
    // 成长板块 星级达到上限显示
    [HideInInspector] public Text star_up_max_txt;
    // 外观功能区域 武器精灵等级
    [HideInInspector] public Text level_txt;
    // 成长板块 星级升级消耗材料文本
    [HideInInspector] public Text star_up_need_txt;
    // 兵魂界面 为空提示
    [HideInInspector] public Text empty_txt;
    /// <summary>
    /// Sibling of race_sort_img inside MainArea/Container.
    /// </summary>
    [HideInInspector] public Text race_sort_txt;
    [HideInInspector] public Text qua_txt;
    // 成长板块 等级达到上限显示
    [HideInInspector] public Text level_up_max_txt;
    // 外观功能区域 武器精灵穿戴显示
    [HideInInspector] public Text wear_txt;
    /// <summary>
    /// Sits in level_up_currency_bg next to level_up_cost_img; star_up_need_txt is the matching
    /// text in the star-up group.
    /// </summary>
    [HideInInspector] public Text level_up_need_txt;
    // 外观功能模块 没有角色显示
    [HideInInspector] public Text bag_empty_txt;
    // 外观功能区域 武器精灵等星级
    [HideInInspector] public Text star_Txt;

    /// <summary>
    /// attrName, attrValue and addValue are all read from attr_group/AttrItem. If several children
    /// share the name AttrItem, Find takes the first match, so all three point into that single
    /// row.
    /// </summary>
    [HideInInspector] public Text attrName;
    [HideInInspector] public Text attrValue;
    // 成长板块 提升文本的文本
    [HideInInspector] public Text level_up_txt;
    /// <summary>
    /// Label inside wear_btn, whose dark overlay is wear_hd.
    /// </summary>
    [HideInInspector] public Text wearBtnTxt;
    [HideInInspector] public Text addValue;
    /// <summary>
    /// Lives in currency_bg_img with currency_icon_img.
    /// </summary>
    [HideInInspector] public Text gold_Txt;
    /// <summary>
    /// Found through skill_group/skill_group/skill_txt, inside the nested node that
    /// skill_groupSkill_group holds.
    /// </summary>
    [HideInInspector] public Text skill_txt;
    [HideInInspector] public Text skill_title_txt;
    [HideInInspector] public Text attr_title_txt;
    [HideInInspector] public Text star_up_btn_txt;
    /// <summary>
    /// career_Grp and careerHd are stored as GameObjects. Their lookup needs only the node to
    /// exist, with no component check.
    /// </summary>
    [HideInInspector] public GameObject career_Grp;
    [HideInInspector] public GameObject careerHd;
    [HideInInspector] public GameObject topContain;
    /// <summary>
    /// The Viewport of bag_scroll. The Content field below is its child, so the bag list entries
    /// live under Viewport/Content.
    /// </summary>
    [HideInInspector] public GameObject viewport;
    [HideInInspector] public GameObject bag_scroll;
    [HideInInspector] public GameObject mainArea;
    [HideInInspector] public GameObject star_up_group;
    [HideInInspector] public GameObject fightAttr;
    [HideInInspector] public GameObject growthAttr;
    [HideInInspector] public GameObject attrItem;
    // 成长功能区域 提升
    [HideInInspector] public GameObject level_up_group;
    [HideInInspector] public GameObject btn_group;
    [HideInInspector] public GameObject topBotGrp;
    [HideInInspector] public GameObject content;
    [HideInInspector] public GameObject weapon_spririt_group;
    [HideInInspector] public GameObject skill_groupSkill_group;
    /// <summary>
    /// Read with GetComponent&lt;ToggleGroupEX&gt; from Career_Grp/RaceBtnGroup, below the Bg image
    /// held in bg.
    /// </summary>
    [HideInInspector] public ToggleGroupEX raceBtnGroup;

    /// <summary>
    /// The base(transform) call runs before this body, and every lookup below starts from
    /// mTransform. The statements are independent, so their order carries no meaning.
    /// </summary>
    public WeaponSpiritComponent(Transform transform) : base(transform)
    {
        // This path descends MainArea, TopBotGrp, btn_group, level_up_group, then level_up_btn. If
        // any of those nodes is renamed or moved, Find returns null and calling GetComponent on it
        // throws a NullReferenceException, aborting construction. A node that exists but lacks the
        // component instead leaves the field null.
        level_up_btn = mTransform.Find("MainArea/TopBotGrp/btn_group/level_up_group/level_up_btn").GetComponent<S3Button>();
        resolve_btn = mTransform.Find("MainArea/Container/resolve_btn").GetComponent<S3Button>();
        star_up_currency_bg = mTransform.Find("MainArea/TopBotGrp/btn_group/star_up_group/star_up_currency_bg").GetComponent<S3Button>();
        star_up_Btn = mTransform.Find("MainArea/TopBotGrp/btn_group/star_up_group/star_up_Btn").GetComponent<S3Button>();
        level_up_currency_bg = mTransform.Find("MainArea/TopBotGrp/btn_group/level_up_group/level_up_currency_bg").GetComponent<S3Button>();
        wear_btn = mTransform.Find("MainArea/TopBotGrp/btn_group/wear_btn").GetComponent<S3Button>();
        info_btn = mTransform.Find("MainArea/TopContain/skill_group/info_btn").GetComponent<S3Button>();
        // The segments are Bot_Bg and Close_Btn with capitals. A path written as close_btn would
        // not match.
        close_Btn = mTransform.Find("BotArea/Bot_Bg/Close_Btn").GetComponent<S3Button>();
        currency_bg_img = mTransform.Find("MainArea/TopContain/currency_bg_img").GetComponent<S3Button>();
        star_bg_img = mTransform.Find("MainArea/TopContain/weapon_spririt_group/star_bg_img").GetComponent<Image>();
        level_up_hd = mTransform.Find("MainArea/TopBotGrp/btn_group/level_up_group/level_up_btn/level_up_hd").GetComponent<Image>();
        level_up_max = mTransform.Find("MainArea/TopBotGrp/btn_group/level_up_group/level_up_max").GetComponent<Image>();
        icon_img = mTransform.Find("MainArea/TopContain/weapon_spririt_group/icon_img").GetComponent<Image>();
        currency_icon_img = mTransform.Find("MainArea/TopContain/currency_bg_img/currency_icon_img").GetComponent<Image>();
        level_up_cost_img = mTransform.Find("MainArea/TopBotGrp/btn_group/level_up_group/level_up_currency_bg/level_up_cost_img").GetComponent<Image>();
        star_up_hd = mTransform.Find("MainArea/TopBotGrp/btn_group/star_up_group/star_up_Btn/star_up_hd").GetComponent<Image>();
        wear_hd = mTransform.Find("MainArea/TopBotGrp/btn_group/wear_btn/wear_hd").GetComponent<Image>();
        star_up_max = mTransform.Find("MainArea/TopBotGrp/btn_group/star_up_group/star_up_max").GetComponent<Image>();
        container = mTransform.Find("MainArea/Container").GetComponent<Image>();
        race_sort_img = mTransform.Find("MainArea/Container/race_sort_img").GetComponent<Image>();
        empty_img = mTransform.Find("MainArea/empty_img").GetComponent<Image>();
        select_Grp = mTransform.Find("BotArea/Select_Grp").GetComponent<Image>();
        bg = mTransform.Find("BotArea/Select_Grp/Career_Grp/Bg").GetComponent<Image>();
        selectLight_Ima = mTransform.Find("BotArea/Select_Grp/SelectLight_Ima").GetComponent<Image>();
        hD = mTransform.Find("BotArea/Select_Grp/CareerHd/HD").GetComponent<Image>();
        star_up_cost_img = mTransform.Find("MainArea/TopBotGrp/btn_group/star_up_group/star_up_currency_bg/star_up_cost_img").GetComponent<Image>();
        skill_line = mTransform.Find("MainArea/TopContain/skill_group/skill_line").GetComponent<Image>();
        // The only lookup made directly under the root rather than under MainArea or BotArea.
        bg_img = mTransform.Find("bg_img").GetComponent<Image>();
        level_bg_img = mTransform.Find("MainArea/TopContain/weapon_spririt_group/level_bg_img").GetComponent<Image>();
        race_bg_img = mTransform.Find("MainArea/TopContain/weapon_spririt_group/race_bg_img").GetComponent<Image>();
        skill_group = mTransform.Find("MainArea/TopContain/skill_group").GetComponent<Image>();
        title_bg_img = mTransform.Find("MainArea/TopContain/attr_group/title_bg_img").GetComponent<Image>();
        race_img = mTransform.Find("MainArea/TopContain/weapon_spririt_group/race_bg_img/race_img").GetComponent<Image>();
        attr_group = mTransform.Find("MainArea/TopContain/attr_group").GetComponent<Image>();
        wear_bg_img = mTransform.Find("MainArea/TopContain/weapon_spririt_group/race_bg_img/wear_bg_img").GetComponent<Image>();
        skill_groupRace_bg_imgI = mTransform.Find("MainArea/TopContain/skill_group/race_bg_img").GetComponent<Image>();
        race_bg_imgRace_imgI = mTransform.Find("MainArea/TopContain/skill_group/race_bg_img/race_img").GetComponent<Image>();
        CareerHdHDI = mTransform.Find("BotArea/Select_Grp/CareerHd/HD").GetComponent<Image>();
        CareerHdHDI1 = mTransform.Find("BotArea/Select_Grp/CareerHd/HD").GetComponent<Image>();
        CareerHdHDI2 = mTransform.Find("BotArea/Select_Grp/CareerHd/HD").GetComponent<Image>();
        CareerHdHDI3 = mTransform.Find("BotArea/Select_Grp/CareerHd/HD").GetComponent<Image>();
        CareerHdHDI4 = mTransform.Find("BotArea/Select_Grp/CareerHd/HD").GetComponent<Image>();
        CareerHdHDI5 = mTransform.Find("BotArea/Select_Grp/CareerHd/HD").GetComponent<Image>();
        resolve_btn_txt = mTransform.Find("MainArea/Container/resolve_btn/resolve_btn_txt").GetComponent<Text>();
        name_txt = mTransform.Find("MainArea/TopContain/weapon_spririt_group/name_txt").GetComponent<Text>();
        star_up_max_txt = mTransform.Find("MainArea/TopBotGrp/btn_group/star_up_group/star_up_max/star_up_max_txt").GetComponent<Text>();
        level_txt = mTransform.Find("MainArea/TopContain/weapon_spririt_group/level_bg_img/level_txt").GetComponent<Text>();
        star_up_need_txt = mTransform.Find("MainArea/TopBotGrp/btn_group/star_up_group/star_up_currency_bg/star_up_need_txt").GetComponent<Text>();
        empty_txt = mTransform.Find("MainArea/empty_img/empty_txt").GetComponent<Text>();
        race_sort_txt = mTransform.Find("MainArea/Container/race_sort_txt").GetComponent<Text>();
        qua_txt = mTransform.Find("MainArea/TopContain/weapon_spririt_group/qua_txt").GetComponent<Text>();
        level_up_max_txt = mTransform.Find("MainArea/TopBotGrp/btn_group/level_up_group/level_up_max/level_up_max_txt").GetComponent<Text>();
        wear_txt = mTransform.Find("MainArea/TopContain/weapon_spririt_group/race_bg_img/wear_bg_img/wear_txt").GetComponent<Text>();
        level_up_need_txt = mTransform.Find("MainArea/TopBotGrp/btn_group/level_up_group/level_up_currency_bg/level_up_need_txt").GetComponent<Text>();
        bag_empty_txt = mTransform.Find("MainArea/Container/bag_empty_txt").GetComponent<Text>();
        star_Txt = mTransform.Find("MainArea/TopContain/weapon_spririt_group/star_bg_img/star_Txt").GetComponent<Text>();
        attrName = mTransform.Find("MainArea/TopContain/attr_group/AttrItem/AttrName").GetComponent<Text>();
        attrValue = mTransform.Find("MainArea/TopContain/attr_group/AttrItem/AttrValue").GetComponent<Text>();
        level_up_txt = mTransform.Find("MainArea/TopBotGrp/btn_group/level_up_group/level_up_btn/level_up_txt").GetComponent<Text>();
        wearBtnTxt = mTransform.Find("MainArea/TopBotGrp/btn_group/wear_btn/wearBtnTxt").GetComponent<Text>();
        addValue = mTransform.Find("MainArea/TopContain/attr_group/AttrItem/AddValue").GetComponent<Text>();
        gold_Txt = mTransform.Find("MainArea/TopContain/currency_bg_img/gold_Txt").GetComponent<Text>();
        skill_txt = mTransform.Find("MainArea/TopContain/skill_group/skill_group/skill_txt").GetComponent<Text>();
        skill_title_txt = mTransform.Find("MainArea/TopContain/skill_group/skill_title_txt").GetComponent<Text>();
        attr_title_txt = mTransform.Find("MainArea/TopContain/attr_group/attr_title_txt").GetComponent<Text>();
        star_up_btn_txt = mTransform.Find("MainArea/TopBotGrp/btn_group/star_up_group/star_up_Btn/star_up_btn_txt").GetComponent<Text>();
        // These .gameObject lookups only fail when the node is missing, since no component has to
        // be present.
        career_Grp = mTransform.Find("BotArea/Select_Grp/Career_Grp").gameObject;
        careerHd = mTransform.Find("BotArea/Select_Grp/CareerHd").gameObject;
        topContain = mTransform.Find("MainArea/TopContain").gameObject;
        viewport = mTransform.Find("MainArea/Container/bag_scroll/Viewport").gameObject;
        bag_scroll = mTransform.Find("MainArea/Container/bag_scroll").gameObject;
        mainArea = mTransform.Find("MainArea").gameObject;
        star_up_group = mTransform.Find("MainArea/TopBotGrp/btn_group/star_up_group").gameObject;
        fightAttr = mTransform.Find("MainArea/TopContain/attr_group/FightAttr").gameObject;
        growthAttr = mTransform.Find("MainArea/TopContain/attr_group/GrowthAttr").gameObject;
        attrItem = mTransform.Find("MainArea/TopContain/attr_group/AttrItem").gameObject;
        level_up_group = mTransform.Find("MainArea/TopBotGrp/btn_group/level_up_group").gameObject;
        btn_group = mTransform.Find("MainArea/TopBotGrp/btn_group").gameObject;
        topBotGrp = mTransform.Find("MainArea/TopBotGrp").gameObject;
        content = mTransform.Find("MainArea/Container/bag_scroll/Viewport/Content").gameObject;
        weapon_spririt_group = mTransform.Find("MainArea/TopContain/weapon_spririt_group").gameObject;
        skill_groupSkill_group = mTransform.Find("MainArea/TopContain/skill_group/skill_group").gameObject;
        // ToggleGroupEX comes from HotUpdate.UIExtern, like S3Button. It is the only field of that
        // type in this class.
        raceBtnGroup = mTransform.Find("BotArea/Select_Grp/Career_Grp/RaceBtnGroup").GetComponent<ToggleGroupEX>();
    }
}
}
