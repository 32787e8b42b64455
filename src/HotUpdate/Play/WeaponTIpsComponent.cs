/*
 * Builds the tooltip panels that a ContrastTipsWindows shows side by side: one for a candidate
 * item and one for the item already in use. WeaponTIpsComponent only caches references to a
 * tooltip prefab's children, found by path. actorTipItem (character cards) and cardTipItem
 * (equipment cards) each wrap a component and fill it in two ways. SetData previews the window's
 * new entry from config data, and SetGetData shows the window's old entry, or hides the whole
 * panel when there is none. Both entry points store the window and the shown data in fields, then
 * run the same chain: background, top section, attribute rows, skills or suit, and finally SetAdd,
 * which hides the power-bonus group. The private refresh methods read those fields, so they only
 * work after one of the entry points has set them.
 */
using HotUpdate;
using Proto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 武器提示界面
    /// </summary>
    public class WeaponTIpsComponent : ComponentBase
    {
        /// <summary>
        /// 飘窗进阶特效
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image getUp;


        //-------------------------------------------装备卡信息----------------------------
        /// <summary>
        /// 装备卡信息--属性值
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image ele_Ima;
        /// <summary>
        /// ---------战力加成
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image addicon;
        /// <summary>
        ///  装备卡信息--星级组
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image starGrp;
        /// <summary>
        /// 进阶图标
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image upIcon;
        /// <summary>
        /// 装备卡信息--等级组
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image lvGrp;
        /// <summary>
        /// ----------属性值底图
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image value_Bg;
        /// <summary>
        /// 属性线
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image line;
        /// <summary>
        /// 装备--新品质底框
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image itemBg_Ima;
        /// <summary>
        /// 属性信息
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image attrInfo;
        /// <summary>
        /// 属性信息-战力属性背景
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image fight;
        /// <summary>
        /// 属性信息-成长属性背景
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image growth;
        /// <summary>
        /// 道具Icon
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image itemIcon_ima;
        /// <summary>
        /// ---战力属性
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Text fightTxt;
        /// <summary>
        /// ----------属性值
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Text value_Txt;
        /// <summary>
        /// ---成长属性
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Text growthTxt;
        /// <summary>
        /// ------进阶文本
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Text up_txt;
        /// <summary>
        /// 装备卡信息-----------玩家战力
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Text addName_Txt;
        /// <summary>
        /// 装备卡信息-品质文本
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Text qua_Txt;
        /// <summary>
        /// 装备卡信息-星级文本
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Text star_Txt;
        /// <summary>
        /// 提示界面---信息-等级文本
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Text lv_Txt;
        /// <summary>
        /// 装备类型文本
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Text type_txt;
        /// <summary>
        /// 物品名称文本
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Text name_Txt;
        /// <summary>
        /// ---进阶文本
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Text getUp_txt;
        /// <summary>
        /// 装备卡信息-----信息
        /// </summary>
        [HideInInspector] public GameObject info_Grp;
        /// <summary>
        /// 属性组
        /// </summary>
        [HideInInspector] public GameObject mid;
        /// <summary>
        /// 装备
        /// </summary>
        [HideInInspector] public GameObject equipItem;
        /// <summary>
        /// 属性标题
        /// </summary>
        [HideInInspector] public GameObject attrTitle;
        /// <summary>
        /// 顶部
        /// </summary>
        [HideInInspector] public GameObject top;
        /// <summary>
        /// 属性信息-战力组
        /// </summary>
        [HideInInspector] public GameObject fightAttr;
        /// <summary>
        /// 属性信息-成长组
        /// </summary>
        [HideInInspector] public GameObject growthAttr;
        /// <summary>
        /// 装备卡信息------战力加成
        /// </summary>
        [HideInInspector] public GameObject @add;
        /// <summary>
        /// 属性预制体
        /// </summary>
        [HideInInspector] public GameObject attrItem;
        /// <summary>
        /// Resolves every cached widget once, by its path under the root, so later code never
        /// searches the hierarchy. Each path must exist in the prefab; if Find returns null, the
        /// chained GetComponent or gameObject access throws and construction fails.
        /// </summary>
        public WeaponTIpsComponent(Transform transform) : base(transform)
        {
           // The paths mirror the prefab layout. "GetUp" is the badge at the root, "Top" holds the
           // item card and the power-bonus group, and "Mid" holds the attribute titles, the two
           // attribute groups and the AttrItem row template.
           getUp = mTransform.Find("GetUp").GetComponent<UnityEngine.UI.Image>();
ele_Ima = mTransform.Find("Top/EquipItem/Ele_Ima").GetComponent<UnityEngine.UI.Image>();
addicon = mTransform.Find("Top/Add/Value_Bg/Addicon").GetComponent<UnityEngine.UI.Image>();
starGrp = mTransform.Find("Top/EquipItem/Info_Grp/StarGrp").GetComponent<UnityEngine.UI.Image>();
upIcon = mTransform.Find("Top/Add/UpIcon").GetComponent<UnityEngine.UI.Image>();
lvGrp = mTransform.Find("Top/EquipItem/Info_Grp/LvGrp").GetComponent<UnityEngine.UI.Image>();
value_Bg = mTransform.Find("Top/Add/Value_Bg").GetComponent<UnityEngine.UI.Image>();
line = mTransform.Find("Mid/AttrInfo/Line").GetComponent<UnityEngine.UI.Image>();
itemBg_Ima = mTransform.Find("Top/EquipItem/ItemBg_Ima").GetComponent<UnityEngine.UI.Image>();
attrInfo = mTransform.Find("Mid/AttrInfo").GetComponent<UnityEngine.UI.Image>();
fight = mTransform.Find("Mid/AttrInfo/AttrTitle/Fight").GetComponent<UnityEngine.UI.Image>();
growth = mTransform.Find("Mid/AttrInfo/AttrTitle/Growth").GetComponent<UnityEngine.UI.Image>();
itemIcon_ima = mTransform.Find("Top/EquipItem/ItemIcon_ima").GetComponent<UnityEngine.UI.Image>();
fightTxt = mTransform.Find("Mid/AttrInfo/AttrTitle/Fight/FightTxt").GetComponent<UnityEngine.UI.Text>();
value_Txt = mTransform.Find("Top/Add/Value_Bg/Value_Txt").GetComponent<UnityEngine.UI.Text>();
growthTxt = mTransform.Find("Mid/AttrInfo/AttrTitle/Growth/GrowthTxt").GetComponent<UnityEngine.UI.Text>();
up_txt = mTransform.Find("Top/Add/UpIcon/up_txt").GetComponent<UnityEngine.UI.Text>();
addName_Txt = mTransform.Find("Top/Add/AddName_Txt").GetComponent<UnityEngine.UI.Text>();
qua_Txt = mTransform.Find("Top/EquipItem/Qua_Txt").GetComponent<UnityEngine.UI.Text>();
star_Txt = mTransform.Find("Top/EquipItem/Info_Grp/StarGrp/Star_Txt").GetComponent<UnityEngine.UI.Text>();
lv_Txt = mTransform.Find("Top/EquipItem/Info_Grp/LvGrp/Lv_Txt").GetComponent<UnityEngine.UI.Text>();
type_txt = mTransform.Find("Top/type_txt").GetComponent<UnityEngine.UI.Text>();
name_Txt = mTransform.Find("Top/Name_Txt").GetComponent<UnityEngine.UI.Text>();
getUp_txt = mTransform.Find("GetUp/GetUp_txt").GetComponent<UnityEngine.UI.Text>();
info_Grp = mTransform.Find("Top/EquipItem/Info_Grp").gameObject;
mid = mTransform.Find("Mid").gameObject;
equipItem = mTransform.Find("Top/EquipItem").gameObject;
attrTitle = mTransform.Find("Mid/AttrInfo/AttrTitle").gameObject;
top = mTransform.Find("Top").gameObject;
fightAttr = mTransform.Find("Mid/AttrInfo/FightAttr").gameObject;
growthAttr = mTransform.Find("Mid/AttrInfo/GrowthAttr").gameObject;
@add = mTransform.Find("Top/Add").gameObject;
attrItem = mTransform.Find("Mid/AttrItem").gameObject;
        }
    }


    //卡牌提示界面视图
    public class actorTipItem
    {
        /// <summary>
        /// 记录transform
        /// </summary>
        private Transform transform;
        /// <summary>
        /// 对应组件
        /// </summary>
        ActorTIpsComponent component;
        /// <summary>
        /// 界面
        /// </summary>
        ContrastTipsWindows win;

        /// <summary>
        /// 角色数据
        /// </summary>
        ActorInfo actor;
        /// <summary>
        /// 卡牌技能
        /// </summary>
        private List<Skill> curSkills = new List<Skill>();
        /// <summary>
        /// 技能item
        /// </summary>
        Transform[] passiveSkillItem = new Transform[4];
        /// <summary>
        /// 技能等级
        /// </summary>
        private Dictionary<int, int> skillLevel = new Dictionary<int, int>();
        /// <summary>
        /// 下方信息列表
        /// </summary>
        private List<AttrInfoItem> attrItems = new List<AttrInfoItem>();

        /// <summary>
        /// This constructor leaves the component, the slot array and the click handlers unset, so
        /// only the Transform constructor produces a usable view.
        /// </summary>
        public actorTipItem() { }

        /// <summary>
        /// The component must be built before InitCom, because InitCom reads the skill slot buttons
        /// and label texts from it.
        /// </summary>
        public actorTipItem(Transform transform)
        {
            component = new ActorTIpsComponent(transform);
            InitCom(transform);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="transform"></param>
        private void InitCom(Transform transform)
        {
            this.transform = transform;

            // The four slot transforms are stored in display order. RefreshActorSkill fills them
            // by index, and the click handlers read curSkills with the same index, so slot n opens
            // the nth skill found.
            passiveSkillItem[0] = component.skill_Item1.transform;
            passiveSkillItem[1] = component.skill_Item2.transform;
            passiveSkillItem[2] = component.skill_Item3.transform;
            passiveSkillItem[3] = component.skill_Item4.transform;
            component.skill_Item1.OnClickEvent = OnBtnSkillItem1;
            component.skill_Item2.OnClickEvent = OnBtnSkillItem2;
            component.skill_Item3.OnClickEvent = OnBtnSkillItem3;
            component.skill_Item4.OnClickEvent = OnBtnSkillItem4;
            // These labels are fixed for the life of the view, so they are localized once here
            // instead of on every refresh.
            component.getUp_txt.text = Singleton<Lang>.Ins.Get("已上阵");
            component.fightTxt.text = Singleton<Lang>.Ins.Get("穿戴效果");
            component.growthTxt.text = Singleton<Lang>.Ins.Get("拥有效果");
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        public void SetData(ContrastTipsWindows win)
        {
            // The window is kept because every refresh method loads textures through it and reads
            // type strings from it.
            this.win = win;
            // The preview actor is built from the config record alone, with no proto. RefreshTop
            // therefore shows level and star as "1", and InitSKillItem takes its proto-less
            // branch.
            actor = new ActorInfo(null, win.nowInfo.db);
            // The preview shows the upgrade arrow and hides the equipped badge; SetGetData does
            // the opposite for the current actor.
            GameObjectUtil.SetActive(component.getUp, false);
            GameObjectUtil.SetActive(component.upIcon, true);
            component.addName_Txt.text = Singleton<Lang>.Ins.Get("预计战力加成");

            // LoadBgImg and RefreshTop must run after the win and actor fields are set, because
            // both read them directly.
            LoadBgImg();
            RefreshTop();
            RefreshAttrGroup();
            RefreshActorSkill();
            SetAdd();
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        public void SetGetData(ContrastTipsWindows win)
        {
            this.win = win;
            // The old entry is the actor currently in use, and it may be null when nothing
            // occupies the compared spot.
            actor = win.oldInfo;
            if (actor == null)
            {
                // With no current actor, the whole panel is hidden and the refresh chain is
                // skipped, which avoids dereferencing actor.db.
                GameObjectUtil.SetActive(component.mTransform, false);
                return;
            }
            GameObjectUtil.SetActive(component.mTransform, true);
            GameObjectUtil.SetActive(component.upIcon, false);
            GameObjectUtil.SetActive(component.getUp, true);
            component.addName_Txt.text = Singleton<Lang>.Ins.Get("战力加成");
            LoadBgImg();
            RefreshTop();
            RefreshAttrGroup();
            RefreshActorSkill();
            SetAdd();
        }

        /// <summary>
        /// 加载背景图
        /// </summary>
        private void LoadBgImg()
        {
            var url = "";
            // Quality maps to the frame background: 0 gives framebg_tips_bai.png and 9 gives
            // framebg_tips_cai.png. Qualities outside 0–9 get no file name.
            switch (actor.db.quality)
            {
                case 0:
                    url = "framebg_tips_bai.png";
                    break;
                case 1:
                    url = "framebg_tips_lv.png";
                    break;
                case 2:
                    url = "framebg_tips_lan.png";
                    break;
                case 3:
                    url = "framebg_tips_zi.png";
                    break;
                case 4:
                    url = "framebg_tips_cheng.png";
                    break;
                case 5:
                    url = "framebg_tips_hong.png";
                    break;
                case 6:
                    url = "framebg_tips_jing.png";
                    break;
                case 7:
                    url = "framebg_tips_qing.png";
                    break;
                case 8:
                    url = "framebg_tips_feng.png";
                    break;
                case 9:
                    url = "framebg_tips_cai.png";
                    break;
                default:
                    break;
            }
            // The background is loaded into the Image on the panel's root transform, not into one
            // of the cached child widgets.
            win.LoadTex2d(UIAssetDefine.AtLoadTips + url, component.mTransform.GetComponent<UnityEngine.UI.Image>());
        }

        /// <summary>
        /// 刷新Top
        /// </summary>
        private void RefreshTop()
        {
            //品质底框
            win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(actor.db.quality), component.roleinfo.image);
            //设置种族
            UIConfigure.SetRaceIcon(actor.db.race, win, component.ele_Ima);
            //品质
            component.quaTxt.text = UIConfigure.GetSpriteByQua(actor.db.quality);
            //人物
            win.LoadTex2d(UIAssetDefine.AtLoadCallShowIcon + actor.db.callshowicon, component.role_Ima);
            //人物名字
            component.name_txt.text = "<color=#" + UIConfigure.GetQualityColor(actor.db.quality) + ">" + Singleton<Lang>.Ins.DBGet(actor.db.name) + "</color>";
            //等级
            component.roleItemLv_Txt.text = actor.proto != null ? actor.proto.Level.ToString() : "1";
            //星级
            component.star_Tm.text = actor.proto != null ? actor.proto.Star.ToString() : "1";
            //类型
            component.type_txt.text = win.GetTypeString(ItemType.AddActorItem);
        }

        /// <summary>
        /// 刷新属性组展示
        /// </summary>
        private void RefreshAttrGroup()
        {
            // Rows pooled by earlier refreshes are hidden first, so rows left over from a longer
            // attribute list do not stay visible.
            foreach (var info in attrItems)
            {
                info.SetActive(false);
            }
            // Both lists are requested with zero for the last two arguments. Each list is read
            // through Count and ElementAt as key/value pairs, where the key is the attribute and
            // the value is its amount.
            var fightAttrs = ManagedSingleton<ActorData>.Ins.GetFightAttr(actor, 0, 0);
            var growAttrsRace = ManagedSingleton<ActorData>.Ins.GetGrowthAttr(actor, 0, 0);
            // A single index runs across both loops, so fight rows and growth rows share one pool.
            // For example, with 3 fight and 2 growth attributes, the first call creates 5 rows; a
            // later call with 2 and 1 reuses rows 0–2 and leaves rows 3–4 hidden.
            int index = 0;
            for (int i = 0; i < fightAttrs.Count; i++)
            {
                // A new row is cloned from the AttrItem template only when the pool is shorter
                // than the current index needs.
                if (attrItems.Count < index + 1)
                {
                    var go = GameObject.Instantiate(component.attrItem, component.fightAttr.transform);
                    attrItems.Add(new AttrInfoItem(go.transform));
                }

                // The row is reparented on every use, because a pooled row may have sat under the
                // other group during the previous refresh.
                attrItems[index].SetParent(component.fightAttr.transform);
                attrItems[index].SetActive(true);
                attrItems[index].SetData(fightAttrs.ElementAt(i).Key, fightAttrs.ElementAt(i).Value);
                index++;
            }
            for (int i = 0; i < growAttrsRace.Count; i++)
            {
                if (attrItems.Count < index + 1)
                {
                    // New growth rows are also cloned under fightAttr, but the SetParent call
                    // below moves them into growthAttr straight away.
                    var go = GameObject.Instantiate(component.attrItem, component.fightAttr.transform);
                    attrItems.Add(new AttrInfoItem(go.transform));
                }

                attrItems[index].SetParent(component.growthAttr.transform);
                attrItems[index].SetActive(true);
                attrItems[index].SetData(growAttrsRace.ElementAt(i).Key, growAttrsRace.ElementAt(i).Value);
                index++;
            }
        }

        /// <summary>
        /// 隐藏战力加成
        /// </summary>
        private void SetAdd()
        {
            // The bonus group is hidden on every refresh, even though both entry points set its
            // label text just before.
            GameObjectUtil.SetActive(component.add.gameObject, false);
        }

        /// <summary>
        /// 初始化技能
        /// </summary>
        /// <param name="item"></param>
        /// <param name="data"></param>
        private void InitSKillItem(Transform item, Skill data)
        {
            //测试数据
            if (actor.proto == null && data != null)
            {
                // When the actor has no proto (the config preview), each real skill is passed to
                // SkillData.Replace with its race, its type and 1, before the icon is drawn.
                ManagedSingleton<SkillData>.Ins.Replace(data.Race, data.Type, 1);
            }

            // Each slot must contain a child named SkillIcon_Ima with an Image component.
            Image skillIcon = item.Find("SkillIcon_Ima").GetComponent<Image>();
      
            var btn = item.GetComponent<UIExtern.S3Button>();
            // A null skill marks an unused slot: its button is disabled so clicks do nothing, and
            // it shows the locked frame.
            if (data == null)
            {
 
 
                btn.enabled = false;
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + "framebg_suoding.png",skillIcon);
                return;
            }


            // The button is re-enabled because the same slot may have been locked by an earlier
            // refresh.
            btn.enabled = true;

            win.LoadTex2d(UIAssetDefine.AtLoadSkill + data.Describe.icon,skillIcon);
        }

        /// <summary>
        /// 刷新技能
        /// </summary>
        private void RefreshActorSkill()
        {
            // Both collections are cleared, because skillLevel.Add would throw on a key left from
            // the previous actor, and curSkills must line up with the slots again.
            curSkills.Clear();
            skillLevel.Clear();
            // Spell lists are '='-separated numbers. Each part must parse as an int, or int.Parse
            // throws.
            string[] passiveSpell = actor.db.passiveSpells.Split('=');
            int count = 0;

            //获取被动技能
            for (int i = 0; i < passiveSpell.Length; i++)
            {
                // Passive entries are offset by 2000 before lookup. For example, "3=5" looks up
                // types 2003 and 2005 for the actor's race.
                int value = int.Parse(passiveSpell[i]) + 2000;
                var skill = ManagedSingleton<SkillData>.Ins.GetSkillByType(actor.db.race, value);

                if (skill != null)
                {
                    curSkills.Add(skill);
                    // The slot counter, not the loop index, is the key, so skipped (null) skills
                    // leave no gaps between the filled slots.
                    skillLevel.Add(count, skill.Level);
                    // passiveSkillItem has four entries, so the found passive skills plus the one
                    // active skill must fit in four slots.
                    var item = passiveSkillItem[count];
                    InitSKillItem(item, skill);
                    count++;
                }
            }

            //获取主动技能
            string[] actSpell = actor.db.activeSpells.Split('=');
            for (int i = 0; i < actSpell.Length; i++)
            {
                // Active entries are looked up without any offset.
                int value = int.Parse(actSpell[i]);
                var skill = ManagedSingleton<SkillData>.Ins.GetSkillByType(actor.db.race, value);

                // An active skill is shown only if its showArea contains "2".
                if (skill != null && skill.Describe.showArea.Contains("2"))
                {
                    curSkills.Add(skill);
                    skillLevel.Add(count, skill.Level);
                    var item = passiveSkillItem[count];
                    InitSKillItem(item, skill);
                    count++;
                    // Breaking here shows at most one active skill; the slots after it are reset
                    // to the locked icon below.
                    break;
                }
            }

            //技能栏开启太少时。显示空图
            for (int j = count; j < passiveSkillItem.Length; j++)
                InitSKillItem(passiveSkillItem[j], null);
        }

        /// <summary>
        /// Destroys every pooled attribute row's GameObject, empties both skill collections and
        /// resets the slot icons to the locked frame.
        /// </summary>
        public void clear()
        {
            // Null entries in the pool are skipped instead of destroyed.
            for (int i = 0; i < attrItems.Count; i++)
            {
                if (attrItems[i] != null)
                    GameObject.Destroy(attrItems[i]._transform.gameObject);
            }


            curSkills.Clear();
            skillLevel.Clear();
            clearskill();
        }
        /// <summary>
        /// Works from the children of component.skill, not from passiveSkillItem, so every child of
        /// that node needs a SkillIcon_Ima child.
        /// </summary>
        public void clearskill()
        {
            for (int i = 0; i < component.skill.transform.childCount; i++)
            {
                Image icon = component.skill.transform.GetChild(i).transform.Find("SkillIcon_Ima").GetComponent<Image>();
    
                // Each icon first gets the empty sprite path and then the locked frame, both
                // loaded through the window.
                win.LoadTex2d($"{UI.UIStaticTemplate.EmptySprite}", icon);
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + "framebg_suoding.png", icon);
            }
        }

        /// <summary>
        /// The slot-to-skill mapping follows the order of curSkills, which RefreshActorSkill fills
        /// in slot order.
        /// </summary>
        private void OnBtnSkillItem1()
        {
            var skill = curSkills[0];
            if (skill != null)
            {
                OpenSkillInfoPop(skill, component.skill_Item1.transform);
            }
        }

        private void OnBtnSkillItem2()
        {
            // The count checks keep locked slots from reading past the list; slot 2 needs at least
            // two skills.
            var skill = curSkills.Count > 1 ? curSkills[1] : null;
            if (skill != null)
            {
                OpenSkillInfoPop(skill, component.skill_Item2.transform);
            }
        }
        private void OnBtnSkillItem3()
        {
            var skill = curSkills.Count > 2 ? curSkills[2] : null;
            if (skill != null)
            {
                OpenSkillInfoPop(skill, component.skill_Item3.transform);
            }
        }
        private void OnBtnSkillItem4()
        {
            // Slot 4 needs exactly four skills, which is also the most the four slots can hold.
            var skill = curSkills.Count == 4 ? curSkills[3] : null;
            if (skill != null)
            {
                OpenSkillInfoPop(skill, component.skill_Item4.transform);
            }
        }

        /// <summary>
        /// Packages the skill and the clicked slot's transform into the popup's data, then opens
        /// the popup on the AfficheUI root.
        /// </summary>
        private void OpenSkillInfoPop(Skill skill, Transform trans)
        {
            SkillInfoPopWindow.Data data = new SkillInfoPopWindow.Data();
            data.trans = trans;
            data.skill = skill;
            // The popup is flagged as a character skill and is told not to show the next level.
            data.isActorSkill = true;
            data.showNext = false;

            // The slot transform goes with the data, so the popup can be positioned against the
            // clicked slot.
            Singleton<WindowManager>.Ins.Open<SkillInfoPopWindow>(UIRootType.AfficheUI, data);
        }
    }


    //装备
    public class cardTipItem
    {
        private Transform transform;
        /// <summary>
        /// 对应组件
        /// </summary>
        CardTIpsComponent component;
        /// <summary>
        /// 界面
        /// </summary>
        ContrastTipsWindows win;
        /// <summary>
        /// Holds either a fresh entity that carries only the previewed config record, or the
        /// window's current card; every refresh method reads it.
        /// </summary>
        private ItemEntity card;
        /// <summary>
        /// 品质文字大小
        /// </summary>
        int quaSize = 24;

        /// <summary>
        /// Like actorTipItem's empty constructor, this one leaves the component unset, so the view
        /// is not usable.
        /// </summary>
        public cardTipItem() { }

        /// <summary>
        /// The component is created first because InitCom writes the fixed labels through it.
        /// </summary>
        public cardTipItem(Transform transform)
        {
            component = new CardTIpsComponent(transform);
            InitCom(transform);
        }

        private void InitCom(Transform transform)
        {
            // The three header labels are localized once here; the per-row titles are rewritten on
            // every attribute refresh.
            this.transform = transform;
            component.getUp_txt.text = Singleton<Lang>.Ins.Get("已穿戴");
            component.attarName_txt.text =  Singleton<Lang>.Ins.Get("穿戴效果");
            component.head_bgAttarName_txtTM.text = Singleton<Lang>.Ins.Get("穿戴效果");
            component.head_bgAttarName_txtTM1.text = Singleton<Lang>.Ins.Get("穿戴效果");
        }
        /// <summary>
        /// 刷新界面
        /// </summary>
        public void SetData(ContrastTipsWindows win)
        {
            this.win = win;
            // Only itemBaseDB is assigned, so the preview's attribute rows come from
            // RefreshAttrInfoInCardInfoPanelPershow, which reads config data instead of itemProto.
            card =new ItemEntity ();
            card.itemBaseDB = win.nowcardinfo.itemBaseDB;
            GameObjectUtil.SetActive(component.getUp, false);
            GameObjectUtil.SetActive(component.upIcon, true);
            LoadBgImg();
            RefreshTop();

            // The preview reads the config attribute pool, while SetGetData reads the rolled
            // attributes of the owned card.
            RefreshAttrInfoInCardInfoPanelPershow();
            RefreshSuitInfoInCardInfoPanel();
            component.addName_Txt.text = Singleton<Lang>.Ins.Get("预计战力加成");
            SetAdd();
        }
        /// <summary>
        /// 刷新界面
        /// </summary>
        public void SetGetData(ContrastTipsWindows win)
        {
            this.win = win;
            // The window's current card may be null, and then the panel is hidden instead of
            // refreshed.
            card = win.oldcardinfo;
            if (card == null)
            {
                GameObjectUtil.SetActive(component.mTransform, false);
                return;
            }
            GameObjectUtil.SetActive(component.mTransform, true);
            GameObjectUtil.SetActive(component.upIcon, false);
            GameObjectUtil.SetActive(component.getUp, true);
            LoadBgImg();
            RefreshTop();
            // This variant reads itemProto.Poker.QualityAttr, so it is used only for a card the
            // player actually owns.
            RefreshAttrInfoInCardInfoPanel();
            RefreshSuitInfoInCardInfoPanel();
            component.addName_Txt.text =  Singleton<Lang>.Ins.Get("战力加成");
            SetAdd();
        }
        /// <summary>
        /// The bonus group is hidden after its label is set, the same as in actorTipItem.
        /// </summary>
        private void SetAdd()
        {
            GameObjectUtil.SetActive(component.add.gameObject, false);
        }

        /// <summary>
        /// 加载背景图
        /// </summary>
        private void LoadBgImg()
        {
            var url = "";
            // This is the same quality-to-background mapping as actorTipItem.LoadBgImg, keyed here
            // on the card's quality.
            switch (card.quality)
            {
                case 0:
                    url = "framebg_tips_bai.png";
                    break;
                case 1:
                    url = "framebg_tips_lv.png";
                    break;
                case 2:
                    url = "framebg_tips_lan.png";
                    break;
                case 3:
                    url = "framebg_tips_zi.png";
                    break;
                case 4:
                    url = "framebg_tips_cheng.png";
                    break;
                case 5:
                    url = "framebg_tips_hong.png";
                    break;
                case 6:
                    url = "framebg_tips_jing.png";
                    break;
                case 7:
                    url = "framebg_tips_qing.png";
                    break;
                case 8:
                    url = "framebg_tips_feng.png";
                    break;
                case 9:
                    url = "framebg_tips_cai.png";
                    break;
                default:
                    break;
            }
            // The frame goes onto the Image on the panel root.
            win.LoadTex2d(UIAssetDefine.AtLoadTips + url, component.mTransform.GetComponent<UnityEngine.UI.Image>());
        }

        public void RefreshTop()
        {
            // 刷新卡牌头像
            CardDB itemDB = card.itemBaseDB as CardDB;

            // The base record is cast to CardDB, so the refresh methods that cast it this way
            // expect a card config record.
            win.LoadTex2d(UIAssetDefine.AtLoadCard + UIConfigure.GetCardQuaBg(itemDB.quality),component.cardBg_Ima.image);
            
            win.LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon,component.cardIcon_Ima);


            // The suit list is fetched before the material check; for materials it is not read.
            List<CardSuitDB> cardSuits = ManagedSingleton<CardData>.Ins.GetSuit(itemDB.suitType);
            // Suit type -1 marks a material card. It shows the localized word for "material",
            // colored from materialCardColor by quality, and hides the suit icon.
            if (itemDB.suitType == -1)
            {
                // materialCardColor is indexed by quality in its first dimension, and column 0
                // supplies the color.
                component.qua_Txt.text = ColorUtil.GetColorStr(Singleton<Lang>.Ins.Get("材料"), ManagedSingleton<CardData>.Ins.materialCardColor[card.itemBaseDB.quality,0]);
                component.qua_Txt.fontSize = quaSize;
                GameObjectUtil.SetActive(component.rbIcon_Ima, false);
            }
            else
            {
                // The font size is set in both branches so both label styles share quaSize.
                component.qua_Txt.fontSize = quaSize;
                component.qua_Txt.text = UIConfigure.GetSpriteByQua(card.itemBaseDB.quality);

                GameObjectUtil.SetActive(component.rbIcon_Ima, true);
                // The suit icon comes from the first entry of the suit list, so a non-material
                // card needs at least one suit entry.
                win.LoadTex2d(UIAssetDefine.AtLoadCard + cardSuits[0].suitIcon,component.rbIcon_Ima);
            }

            // The level is the strengthen value from the proto; the config preview shows "1".
            component.lev_Txt.text = card.itemProto != null ? card.itemProto.Poker.Strengthen.ToString() : "1";
            component.name_txt.text = "<color=#" +
                                              UIConfigure
                                              .GetQualityColor(card.itemBaseDB.quality) + ">" + card.itemName + "</color>";

            component.type_txt.text = win.GetTypeString(card.itemType);
        }

        #region 卡牌添加效果
        /// <summary>
        /// 刷新详细信息-基础属性
        /// </summary>
        void RefreshAttrInfoInCardInfoPanel()
        {
            // Returns early if no card is set.
            var info = card;
            if (info == null) return;

            // The Type and Value lists run in parallel: entry i of Type names the attribute and
            // entry i of Value holds its amount.
            AttrsProto pool = info.itemProto.Poker.QualityAttr;
            for (int i = 0; i < component.wearDesGroup.transform.childCount; i++)
            {
                var attrvalue_txt = component.wearDesGroup.transform.GetChild(i).Find("attrValue_txt").GetComponent<Text>();
                var attarName_txt = component.wearDesGroup.transform.GetChild(i).Find("head_bg/attarName_txt").GetComponent<Text>();
                attarName_txt.text= Singleton<Lang>.Ins.Get("拥有效果");
                // Rows past the rolled attributes show "-". For example, with 2 rolled attributes
                // and 4 rows, rows 2 and 3 show "-".
                if (i < pool.Type.Count)
                {
                    int key = pool.Type[i];
                    // Values go through BigInt so large numbers are formatted by AttrUtils without
                    // overflow.
                    BigInt value = new BigInt(pool.Value[i]);
                    attrvalue_txt.text = AttrUtils.GetAttrNameByConfig(key) + "<color=#EB8500>" + AttrUtils.GetAttrValueStr(key, value) + "</color>";
                }
                else
                {
                    attrvalue_txt.text = "-";
                }
            }
        }
        /// <summary>
        /// 刷新详细信息-预览属性
        /// </summary>
        void RefreshAttrInfoInCardInfoPanelPershow()
        {
            // Returns early if no card is set.
            var info = card;
            if (info == null) return;

            CardDB itemDB = info.itemBaseDB as CardDB;

            // Each attrPool entry is a '='-separated record; field 1 is the attribute key and
            // field 2 is its value.
            string[] itemBasePreAttr = itemDB.attrPool;
            for (int i = 0; i < component.wearDesGroup.transform.childCount; i++)
            {
                string[] attrValue = itemBasePreAttr[i].Split('=');
                Text attrTxt = component.wearDesGroup.transform.GetChild(i).Find("attrValue_txt").GetComponent<Text>();
                var attarName_txt = component.wearDesGroup.transform.GetChild(i).Find("head_bg/attarName_txt").GetComponent<Text>();
                attarName_txt.text = Singleton<Lang>.Ins.Get("拥有效果");
                // Only the first randomCount rows are filled. For example, with randomCount 2,
                // rows 0 and 1 show attributes and every later row shows "-".
                if (i > itemDB.randomCount - 1)
                {
                    attrTxt.text = "-";
                }
                else
                {
                    // The key is resolved twice through GetAttrNameByKey: once for the localized
                    // description, and once for the id used to format the value.
                    string key = attrValue[1];
                    BigInt value = new BigInt(attrValue[2]);
                    attrTxt.text = Singleton<Lang>.Ins.DBGet(AttrUtils.GetAttrNameByKey(key).desc) + "<color=#EB8500>" + AttrUtils.GetAttrValueStr(AttrUtils.GetAttrNameByKey(key).id, value) + "</color>"; ;
                }
            }
        }
        /// <summary>
        /// 刷新详细信息-套装信息
        /// </summary>
        void RefreshSuitInfoInCardInfoPanel()
        {
            // Returns early if no card is set.
            var info = card;
            if (info == null) return;

            CardDB itemDB = info.itemBaseDB as CardDB;
            // Material cards (suit type -1) have no suit entries, so there is no suit to show.
            if (itemDB.suitType == -1) return;

            // The selected index's cell is looked up, and a value of 0 or more counts as equipped;
            // this choice decides how the highlighted tier is found.
            bool isEquiped = ManagedSingleton<CardData>.Ins.GetCell(ManagedSingleton<CardData>.Ins.selectIndex) >= 0;
            StringBuilder suitValueTxtBuilder = new StringBuilder();
            StringBuilder valueBuilder = new StringBuilder();
            // The value list is wrapped in full-width parentheses and closed with "）%" after the
            // loop.
            valueBuilder.Append("（");
            List<CardSuitDB> cardSuits = ManagedSingleton<CardData>.Ins.GetSuit(itemDB.suitType);
            // Hex colors without '#': orange for the active tier, green when the tier is chosen
            // below, and black for inactive values.
            string activeColor = "FF8E32";
            string legendColor = "50E436";
            string textColor = "000000";
            // The number of worn pieces of this suit is compared with each tier's required count.
            int equipedNum = ManagedSingleton<CardData>.Ins.GetWearingSuitCount(itemDB.suitType);

            CardSuitDB activeSuit = null;
            bool isLegend = false;
            // When the card is not equipped, the highest tier already reached by worn pieces is
            // highlighted in the green color.
            if (!isEquiped)
            {
                // Walking from the last entry down picks the highest reached tier. For example,
                // with tiers 2/4/6 and 5 worn pieces, 6 is skipped and 4 is chosen.
                for (int i = cardSuits.Count - 1; i >= 0; i--)
                {
                    int count = cardSuits[i].count;
                    // If no tier is reached, activeSuit stays null and no tier is highlighted.
                    if (equipedNum >= count)
                    {
                        activeSuit = cardSuits[i];
                        isLegend = true;
                        break;
                    }
                }
            }
            else
            {
                // When the card is equipped, the data layer picks the active tier for the worn
                // count, and it is shown in orange.
                activeSuit = ManagedSingleton<CardData>.Ins.GetActiveSuit(itemDB.suitType, equipedNum);
            }

            // Builds two parallel strings: the required counts, such as "2/4/6", and the tier
            // values, such as "（a/b/c）%", with the active tier colored in both.
            for (int i = 0; i < cardSuits.Count; i++)
            {
                // Separators go before every entry except the first.
                if (i > 0)
                {
                    suitValueTxtBuilder.Append("/");
                    valueBuilder.Append("/");
                }
                // The match is by reference, so only the exact entry returned above is
                // highlighted.
                if (cardSuits[i] == activeSuit)
                {
                    suitValueTxtBuilder.Append(ColorUtil.GetColorStr(cardSuits[i].count, isLegend ? legendColor : activeColor));
                    valueBuilder.Append(ColorUtil.GetColorStr(ManagedSingleton<CardData>.Ins.GetSuitValue(cardSuits[i]), isLegend ? legendColor : activeColor));
                }
                else
                {
                    // Inactive counts are pure white, while inactive values use the black
                    // textColor.
                    suitValueTxtBuilder.Append(ColorUtil.GetColorStr(cardSuits[i].count, ColorUtil.EColor.PURE_WHITE));
                    valueBuilder.Append(ColorUtil.GetColorStr(ManagedSingleton<CardData>.Ins.GetSuitValue(cardSuits[i]), textColor));
                }
            }

            // The closing bracket and percent sign are added once, after all tiers.
            valueBuilder.Append("）%");

            // The count list goes into skillLvTxt, and the value list fills the description below.
            component.skillLvTxt.text = suitValueTxtBuilder.ToString();
            // Color tags are stripped from the localized suit description, and the remainder is
            // used as a format string whose {0} receives the colored value list.
            component.skillDes_Txt.text = string.Format(System.Text.RegularExpressions.Regex.Replace(Singleton<Lang>.Ins.DBGet(cardSuits[0].suitEffectDesc), @"<color.*?>|</color>", ""),
              valueBuilder.ToString());

            // The suit icon again comes from the first suit entry.
            win.LoadTex2d(UIAssetDefine.AtLoadCard + cardSuits[0].suitIcon,component.skillIcon_Img);
        }
        #endregion 
    }
    

}
