/*
 * Binds named nodes of several prefab hierarchies to typed fields and drives two kinds of list
 * entries built on those bindings. Each component class resolves fixed child paths under
 * mTransform once, in its constructor, so a renamed or moved node breaks construction, not later
 * use. SavageLandChapterItem wraps one chapter node: SetData stores the chapter info, registers
 * with HDManager and lays the node out, while RemoveEvent and Destroy undo the registration and
 * the bobbing head tween. SavageLandDropItem is a loop-scroll cell that parses one
 * monster-and-drops string and fills a pool of item icons it keeps across calls. Both controllers
 * load textures through the window or view they were given.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using SuperScrollView;
using UnityEngine.Events;
using System.Linq;
using HotUpdate.Play;
using HotUpdate.UI;
using UnityEngine.EventSystems;
using AOT;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// Resolves the title, buttons, cloud images and map nodes under MainArea; every path is
    /// relative to mTransform, which is read only after base(transform) has run.
    /// </summary>
    public class SavageLandComponent : ComponentBase
    {
        [HideInInspector] public S3Button help_btn;
        [HideInInspector] public S3Button wuxing_ima;
        [HideInInspector] public S3Button quitBtn;
        [HideInInspector] public Image mainArea;
        [HideInInspector] public Image cloud1;
        [HideInInspector] public Image cloud2;
        [HideInInspector] public Image bot_container;
        [HideInInspector] public Text title_txt;
        [HideInInspector] public GameObject map;
        [HideInInspector] public GameObject areas;
        [HideInInspector] public GameObject clouds;
        [HideInInspector] public GameObject top_container;

        public SavageLandComponent(Transform transform) : base(transform)
        {
            // Transform.Find returns null for a path absent from the hierarchy, so the chained
            // GetComponent throws and the constructor fails; the same holds for every lookup in
            // these constructors.
            help_btn = mTransform.Find("MainArea/top_container/help_btn").GetComponent<S3Button>();
            wuxing_ima = mTransform.Find("MainArea/top_container/wuxing_ima").GetComponent<S3Button>();
            quitBtn = mTransform.Find("MainArea/bot_container/QuitBtn").GetComponent<S3Button>();
            mainArea = mTransform.Find("MainArea").GetComponent<Image>();
            cloud1 = mTransform.Find("MainArea/map/clouds/cloud1").GetComponent<Image>();
            cloud2 = mTransform.Find("MainArea/map/clouds/cloud2").GetComponent<Image>();
            bot_container = mTransform.Find("MainArea/bot_container").GetComponent<Image>();
            title_txt = mTransform.Find("MainArea/top_container/title_txt").GetComponent<Text>();
            map = mTransform.Find("MainArea/map").gameObject;
            areas = mTransform.Find("MainArea/map/areas").gameObject;
            clouds = mTransform.Find("MainArea/map/clouds").gameObject;
            top_container = mTransform.Find("MainArea/top_container").gameObject;
        }
    }

    /// <summary>
    /// Binds one monster row: its background, head frame and icon, name, and the DropGroup scroll
    /// whose Content receives the drop icons that SavageLandDropItem clones.
    /// </summary>
    public class SavageLandDropItemComponent : ComponentBase
    {
        [HideInInspector] public Image bg;
        [HideInInspector] public Image di;
        [HideInInspector] public Image headBg;
        [HideInInspector] public Image headIma;
        [HideInInspector] public Image viewport;
        [HideInInspector] public Text monsterName;
        [HideInInspector] public GameObject dropGroup;
        [HideInInspector] public GameObject content;

        public SavageLandDropItemComponent(Transform transform) : base(transform)
        {
            bg = mTransform.Find("Bg").GetComponent<Image>();
            di = mTransform.Find("Bg/Di").GetComponent<Image>();
            headBg = mTransform.Find("HeadBg").GetComponent<Image>();
            headIma = mTransform.Find("HeadBg/HeadIma").GetComponent<Image>();
            viewport = mTransform.Find("DropGroup/Viewport").GetComponent<Image>();
            monsterName = mTransform.Find("MonsterName").GetComponent<Text>();
            dropGroup = mTransform.Find("DropGroup").gameObject;
            // content is the parent that SavageLandDropItem instantiates drop icons under.
            content = mTransform.Find("DropGroup/Viewport/Content").gameObject;
        }
    }

    /// <summary>
    /// Binds a pop-up with a Mark button, a top title area, a MonsterGroup scroll list and a bottom
    /// toggle group.
    /// </summary>
    public class SavageLandDropPopComponent : ComponentBase
    {
        [HideInInspector] public S3Button mark;
        [HideInInspector] public Image container;
        [HideInInspector] public Image slider;
        [HideInInspector] public Image bg_di_Ima;
        [HideInInspector] public Image line;
        [HideInInspector] public Image bg_Ima;
        [HideInInspector] public Image viewport;
        [HideInInspector] public Text txt;
        [HideInInspector] public Text quitTxt;
        [HideInInspector] public Text titleTxt;
        [HideInInspector] public GameObject botContainer;
        [HideInInspector] public GameObject contentPanel;
        [HideInInspector] public GameObject topContainer;
        [HideInInspector] public GameObject toggleLayout;
        [HideInInspector] public GameObject toggleEx;
        [HideInInspector] public GameObject monsterGroup;
        [HideInInspector] public GameObject content;
        [HideInInspector] public ToggleGroupEX toggleGroup;

        public SavageLandDropPopComponent(Transform transform) : base(transform)
        {
            mark = mTransform.Find("Mark").GetComponent<S3Button>();
            container = mTransform.Find("Container").GetComponent<Image>();
            slider = mTransform.Find("Container/BotContainer/ToggleGroup/Slider").GetComponent<Image>();
            bg_di_Ima = mTransform.Find("Container/BotContainer/Bg_Ima/Bg_di_Ima").GetComponent<Image>();
            line = mTransform.Find("Container/TopContainer/Line").GetComponent<Image>();
            bg_Ima = mTransform.Find("Container/BotContainer/Bg_Ima").GetComponent<Image>();
            viewport = mTransform.Find("Container/ContentPanel/MonsterGroup/Viewport").GetComponent<Image>();
            txt = mTransform.Find("Container/BotContainer/ToggleGroup/ToggleLayout/ToggleEx/Txt").GetComponent<Text>();
            quitTxt = mTransform.Find("Container/BotContainer/QuitTxt").GetComponent<Text>();
            titleTxt = mTransform.Find("Container/TopContainer/TitleTxt").GetComponent<Text>();
            botContainer = mTransform.Find("Container/BotContainer").gameObject;
            contentPanel = mTransform.Find("Container/ContentPanel").gameObject;
            topContainer = mTransform.Find("Container/TopContainer").gameObject;
            toggleLayout = mTransform.Find("Container/BotContainer/ToggleGroup/ToggleLayout").gameObject;
            // toggleEx is the toggle under ToggleLayout whose label is the txt field bound above.
            toggleEx = mTransform.Find("Container/BotContainer/ToggleGroup/ToggleLayout/ToggleEx").gameObject;
            monsterGroup = mTransform.Find("Container/ContentPanel/MonsterGroup").gameObject;
            content = mTransform.Find("Container/ContentPanel/MonsterGroup/Viewport/Content").gameObject;
            // toggleGroup is the ToggleGroupEX on the ToggleGroup node, the parent of ToggleLayout
            // and Slider.
            toggleGroup = mTransform.Find("Container/BotContainer/ToggleGroup").GetComponent<ToggleGroupEX>();
        }
    }

    /// <summary>
    /// Binds a pop-up with a Mask button, a title, a drop-info button with image and label, and a
    /// scroll view whose Content holds the entries.
    /// </summary>
    public class SavageLandPostComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask;
        [HideInInspector] public S3Button drop_info_btn;
        [HideInInspector] public Image title_bg;
        [HideInInspector] public Image drop_info_ima;
        [HideInInspector] public Image viewport;
        [HideInInspector] public Text title_txt;
        [HideInInspector] public Text drop_info_btn_txt;
        [HideInInspector] public GameObject container;
        [HideInInspector] public GameObject scroll_view;
        [HideInInspector] public GameObject content;

        public SavageLandPostComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            drop_info_btn = mTransform.Find("Container/drop_info_btn").GetComponent<S3Button>();
            title_bg = mTransform.Find("Container/title_bg").GetComponent<Image>();
            drop_info_ima = mTransform.Find("Container/drop_info_btn/drop_info_ima").GetComponent<Image>();
            viewport = mTransform.Find("Container/scroll_view/Viewport").GetComponent<Image>();
            title_txt = mTransform.Find("Container/title_txt").GetComponent<Text>();
            drop_info_btn_txt = mTransform.Find("Container/drop_info_btn/drop_info_btn_txt").GetComponent<Text>();
            container = mTransform.Find("Container").gameObject;
            scroll_view = mTransform.Find("Container/scroll_view").gameObject;
            content = mTransform.Find("Container/scroll_view/Viewport/Content").gameObject;
        }
    }

    /// <summary>
    /// Binds one entry: icon, name and number texts, a prize button with its icon, mask, check
    /// image and hd_ima, and a mask with a lock image.
    /// </summary>
    public class SavageLandPostItemComponent : ComponentBase
    {
        [HideInInspector] public S3Button prize;
        [HideInInspector] public Image icon;
        [HideInInspector] public Image hot_ima;
        [HideInInspector] public Image prize_icon;
        [HideInInspector] public Image prize_mask;
        [HideInInspector] public Image gou_ima;
        [HideInInspector] public Image hd_ima;
        [HideInInspector] public Image mask;
        [HideInInspector] public Image lock_ima;
        [HideInInspector] public Text name;
        [HideInInspector] public Text num;
        [HideInInspector] public Text prize_txt;

        public SavageLandPostItemComponent(Transform transform) : base(transform)
        {
            prize = mTransform.Find("prize").GetComponent<S3Button>();
            icon = mTransform.Find("icon").GetComponent<Image>();
            hot_ima = mTransform.Find("hot_ima").GetComponent<Image>();
            prize_icon = mTransform.Find("prize/prize_icon").GetComponent<Image>();
            prize_mask = mTransform.Find("prize/prize_mask").GetComponent<Image>();
            // gou_ima is nested inside prize_mask, so it is only visible while prize_mask is
            // active.
            gou_ima = mTransform.Find("prize/prize_mask/gou_ima").GetComponent<Image>();
            hd_ima = mTransform.Find("prize/hd_ima").GetComponent<Image>();
            mask = mTransform.Find("mask").GetComponent<Image>();
            lock_ima = mTransform.Find("mask/lock_ima").GetComponent<Image>();
            name = mTransform.Find("name").GetComponent<Text>();
            num = mTransform.Find("num").GetComponent<Text>();
            prize_txt = mTransform.Find("prize/prize_txt").GetComponent<Text>();
        }
    }

    /// <summary>
    /// Binds a pop-up with item, revive, free revive, close and cost buttons plus title,
    /// description and bottom texts.
    /// </summary>
    public class SavageLandRevivePopComponent : ComponentBase
    {
        [HideInInspector] public S3Button item_bg;
        [HideInInspector] public S3Button revive_btn;
        [HideInInspector] public S3Button freeRevive_btn;
        [HideInInspector] public S3Button close_btn;
        [HideInInspector] public S3Button cost;
        [HideInInspector] public Image mask;
        [HideInInspector] public Image contentPanel;
        [HideInInspector] public Image item_icon;
        [HideInInspector] public Image starIcon_Ima;
        [HideInInspector] public Text title_txt;
        [HideInInspector] public Text des_txt;
        [HideInInspector] public Text freetxt;
        [HideInInspector] public Text revive_btn_txt;
        [HideInInspector] public Text bot_txt;
        [HideInInspector] public Text starNeed_Txt;
        [HideInInspector] public Text freeRevive_btnRevive_btn_txtT;

        public SavageLandRevivePopComponent(Transform transform) : base(transform)
        {
            item_bg = mTransform.Find("ContentPanel/item_bg").GetComponent<S3Button>();
            revive_btn = mTransform.Find("ContentPanel/revive_btn").GetComponent<S3Button>();
            freeRevive_btn = mTransform.Find("ContentPanel/freeRevive_btn").GetComponent<S3Button>();
            close_btn = mTransform.Find("ContentPanel/close_btn").GetComponent<S3Button>();
            cost = mTransform.Find("ContentPanel/cost").GetComponent<S3Button>();
            mask = mTransform.Find("Mask").GetComponent<Image>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            item_icon = mTransform.Find("ContentPanel/item_bg/item_icon").GetComponent<Image>();
            starIcon_Ima = mTransform.Find("ContentPanel/cost/StarIcon_Ima").GetComponent<Image>();
            title_txt = mTransform.Find("ContentPanel/title_txt").GetComponent<Text>();
            des_txt = mTransform.Find("ContentPanel/des_txt").GetComponent<Text>();
            freetxt = mTransform.Find("ContentPanel/freetxt").GetComponent<Text>();
            revive_btn_txt = mTransform.Find("ContentPanel/revive_btn/revive_btn_txt").GetComponent<Text>();
            bot_txt = mTransform.Find("ContentPanel/bot_txt").GetComponent<Text>();
            starNeed_Txt = mTransform.Find("ContentPanel/cost/StarNeed_Txt").GetComponent<Text>();
            // Both revive buttons have a child named revive_btn_txt; this path goes through
            // freeRevive_btn, so this field and revive_btn_txt bind two different Text objects.
            freeRevive_btnRevive_btn_txtT = mTransform.Find("ContentPanel/freeRevive_btn/revive_btn_txt").GetComponent<Text>();
        }
    }

    /// <summary>
    /// Binds a pop-up with a Mask button, a frame holding wuxing_icon and its five text labels, and
    /// a title, description and bottom text with left and right images.
    /// </summary>
    public class SavageLandWuxingPopComponent : ComponentBase
    {
        [HideInInspector] public S3Button mask;
        [HideInInspector] public Image container;
        [HideInInspector] public Image line;
        [HideInInspector] public Image frame_bg;
        [HideInInspector] public Image wuxing_icon;
        [HideInInspector] public Image left_ima;
        [HideInInspector] public Image right_ima;
        [HideInInspector] public Text title_txt;
        [HideInInspector] public Text wuxing_txt1;
        [HideInInspector] public Text wuxing_txt2;
        [HideInInspector] public Text wuxing_txt3;
        [HideInInspector] public Text wuxing_txt4;
        [HideInInspector] public Text wuxing_txt5;
        [HideInInspector] public Text bot_txt;
        [HideInInspector] public Text des_txt;

        public SavageLandWuxingPopComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<S3Button>();
            container = mTransform.Find("Container").GetComponent<Image>();
            line = mTransform.Find("Container/line").GetComponent<Image>();
            frame_bg = mTransform.Find("Container/frame_bg").GetComponent<Image>();
            wuxing_icon = mTransform.Find("Container/frame_bg/wuxing_icon").GetComponent<Image>();
            left_ima = mTransform.Find("Container/bot_txt/left_ima").GetComponent<Image>();
            right_ima = mTransform.Find("Container/bot_txt/right_ima").GetComponent<Image>();
            title_txt = mTransform.Find("Container/title_txt").GetComponent<Text>();
            // The five wuxing_txt fields are all children of wuxing_icon and differ only by the
            // trailing digit.
            wuxing_txt1 = mTransform.Find("Container/frame_bg/wuxing_icon/wuxing_txt1").GetComponent<Text>();
            wuxing_txt2 = mTransform.Find("Container/frame_bg/wuxing_icon/wuxing_txt2").GetComponent<Text>();
            wuxing_txt3 = mTransform.Find("Container/frame_bg/wuxing_icon/wuxing_txt3").GetComponent<Text>();
            wuxing_txt4 = mTransform.Find("Container/frame_bg/wuxing_icon/wuxing_txt4").GetComponent<Text>();
            wuxing_txt5 = mTransform.Find("Container/frame_bg/wuxing_icon/wuxing_txt5").GetComponent<Text>();
            bot_txt = mTransform.Find("Container/bot_txt").GetComponent<Text>();
            des_txt = mTransform.Find("Container/des_txt").GetComponent<Text>();
        }
    }

    /// <summary>
    /// Controls one chapter node on the map: image, name, position, graying when closed, a bobbing
    /// player head on the current map's chapter, and opening SavageLandPostWindow on click.
    /// </summary>
    public class SavageLandChapterItem
    {
        public SavageLandChapterItemComponent component;
        /// <summary>
        /// info is null until SetData runs; RegisterEvent, RemoveEvent, Refresh and OnClickEvent
        /// all read it, so SetData must come first.
        /// </summary>
        private SavageLandChapterInfo info;
        private SavageLandWindow win;
        /// <summary>
        /// Made lazily in Refresh and kept paused or playing across refreshes because it is built
        /// with SetAutoKill(false); only Destroy kills it.
        /// </summary>
        private Tweener headTweener;
        public SavageLandChapterItem(SavageLandWindow win, Transform transform)
        {
            this.win = win;
            this.component = new SavageLandChapterItemComponent(transform);
            // The click handler sits on the S3Button of the node's root transform, so the whole
            // chapter image is the hit area.
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnClickEvent;
        }

        /// <summary>
        /// The id comes from HDManager.GetHDID with 120 and this chapter's sceneId, and hd_ima is
        /// the object registered under it.
        /// </summary>
        public void RegisterEvent()
        {
            long id = HDManager.GetHDID(120, info.db.sceneId);
            Singleton<HDManager>.Ins.RegisterHD(id, component.hd_ima.gameObject);
        }

        public void RemoveEvent()
        {
            // Recomputes the same id as RegisterEvent from the same info, so the release matches
            // the registration.
            long id = HDManager.GetHDID(120, info.db.sceneId);
            Singleton<HDManager>.Ins.ReleaseHD(id, component.hd_ima.gameObject);
            // headTweener is only created for the current map's chapter, so it may be null here.
            headTweener?.Pause();
        }

        /// <summary>
        /// After Kill the field is set to null so a later Refresh on the current map builds a fresh
        /// tween, not Play on a dead one.
        /// </summary>
        public void Destroy()
        {
            headTweener?.Kill();
            headTweener = null;
        }

        public void SetActive(bool state)
        {
            GameObjectUtil.SetActive(component.mTransform, state);
        }

        /// <summary>
        /// Stores info, registers with HDManager, then lays the node out; calling it again for a
        /// new chapter without RemoveEvent leaves the old id registered to hd_ima.
        /// </summary>
        public void SetData(SavageLandChapterInfo info)
        {
            this.info = info;
            RegisterEvent();
            Refresh();
        }

        private void Refresh()
        {
            // Each refreshed chapter moves to the front of its parent's child list, so with
            // several refreshed in turn the last one ends up first and is drawn beneath the
            // others.
            component.mTransform.SetAsFirstSibling();
            // The GameObject name carries db.id, which makes each chapter node distinct in the
            // hierarchy.
            component.mTransform.name = "SavageLandChapter" + info.db.id;
            Image img = component.mTransform.GetComponent<Image>();
            // The image comes from the big-background folder plus db.image and is sized natively,
            // then grayed whenever the chapter is not open.
            win.LoadTex2dAndSetNative(UIAssetDefine.AtLoadUIBigBg + info.db.image, img);
            img.Gray(!info.IsOpen);
            component.name_txt.text = Singleton<Lang>.Ins.DBGet(info.db.name);
            // Open chapters get the fcdf45 name color and closed ones e7e2e2.
            component.name_txt.color = ColorUtil.HexToColor(info.IsOpen ? "fcdf45" : "e7e2e2");
            (component.mTransform as RectTransform).anchoredPosition = new Vector2(info.db.posX, info.db.posY);
            // The head marker and its tween only appear for the chapter whose sceneId equals
            // SceneModule's current MapId; the node itself is placed at db.posX, db.posY.
            GameObjectUtil.SetActive(component.player_bg, info.db.sceneId == Singleton<SceneModule>.Ins.MapId);
            if (info.db.sceneId == Singleton<SceneModule>.Ins.MapId)
            {
                win.LoadTex2d(GlobalModule.SelfData.GetHeadIcon(), component.player_icon);
                if (headTweener == null)
                {
                    // Moves player_bg to local y -10 over 0.2 s and back forever (Yoyo, -1 loops);
                    // SetUpdate(true) runs it on unscaled time, so it keeps moving when
                    // Time.timeScale is 0.
                    headTweener = component.player_bg.transform.DOLocalMoveY(-10, 0.2f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetAutoKill(false).SetUpdate(true);
                }
                else
                {
                    // Resumes the tween that RemoveEvent paused.
                    headTweener.Play();
                }
            }
        }

        /// <summary>
        /// Closed chapters ignore clicks; open ones pause the window's updating with
        /// SetUpdate(false) and open SavageLandPostWindow as a pop-up with this chapter's info.
        /// </summary>
        private void OnClickEvent()
        {
            if (!info.IsOpen)
            {
                return;
            }
            win.SetUpdate(false);
            Singleton<WindowManager>.Ins.Open<SavageLandPostWindow>(UIRootType.PopUI, info, null, () =>
            {
                // The callback passed to Open is what turns the window's updating back on.
                win.SetUpdate(true);
            });
        }
    }

    /// <summary>
    /// A loop-scroll cell showing one monster and its drops. The data is a string whose first
    /// segment is a monster id and whose other segments, split on '_' or '=', are item ids:
    /// "1001_2001=2002" yields monster 1001 and items 2001 and 2002.
    /// </summary>
    public class SavageLandDropItem : LoopScrollCellItemDelegate
    {
        public SavageLandDropItemComponent component;
        /// <summary>
        /// Pool of cloned drop icons, reused each time this cell is rebound; it only grows, never
        /// shrinks.
        /// </summary>
        private List<GameObject> dropItems = new List<GameObject>();
        /// <summary>
        /// Template found under viewport; clones are parented to content, not to viewport.
        /// </summary>
        private GameObject dropItemObj;
        private BaseView view;

        public SavageLandDropItem(BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new SavageLandDropItemComponent(transform);
            dropItemObj = component.viewport.transform.Find("DropItem").gameObject;
        }

        public override void SetData(object data)
        {
            // Any segment that is not a valid integer makes int.Parse throw, aborting the rest of
            // the cell's setup.
            string[] cfg = ((string)data).Split('_', '=');
            var monsterDB = DB.Get<MonsterTemplateDB>(int.Parse(cfg[0]));
            view.LoadTex2d(UIAssetDefine.AtLoadMonaterHead + monsterDB.icon, component.headIma);
            // The head frame and background art both come from monsterDB.type via the two switch
            // helpers below.
            view.LoadTex2d(UIAssetDefine.AtLoadSavageLand + GetMonsterHeadBg(monsterDB.type), component.headBg);
            view.LoadTex2d(UIAssetDefine.AtLoadSavageLand + GetMonsterFrameBg(monsterDB.type), component.di);
            component.monsterName.text = Singleton<Lang>.Ins.DBGet(monsterDB.name);
            // Hides every pooled icon first, so a cell reused for a monster with fewer drops shows
            // none of the previous monster's extras.
            foreach (var item in dropItems)
            {
                GameObjectUtil.SetActive(item, false);
            }
            // Segment i maps to pool slot i - 1. An id with no ItemBaseDB is logged and skipped
            // but keeps its slot, which stays hidden: for ["1001","bad","2002"] slot 0 stays
            // hidden and slot 1 shows 2002.
            for (int i = 1; i < cfg.Length; i++)
            {
                int itemId = int.Parse(cfg[i]);
                CommonItemData itemData = new CommonItemData(itemId);
                if (itemData.ItemBaseDB == null)
                {
                    LogUtil.LogError($"蛮荒之地掉落物id配置错误id={itemData.Id}");
                    continue;
                }
                int index = i - 1;
                // The pool only grows. When a skipped id leaves index past Count, objects are
                // added until the slot at index exists.
                while (dropItems.Count < index + 1)
                {
                    // Clones are appended to content, so their sibling order matches pool index
                    // order.
                    GameObject obj = GameObject.Instantiate(dropItemObj, component.content.transform);
                    dropItems.Add(obj);
                }
                GameObjectUtil.SetActive(dropItems[index], true);
                Image bg = dropItems[index].transform.GetComponent<Image>();
                Image icon = dropItems[index].transform.Find("IconIma").GetComponent<Image>();
                Text jieStage = dropItems[index].transform.Find("Txt").GetComponent<Text>();
                // The square background follows item quality and the icon comes from the item's
                // icon field.
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.ItemBaseDB.quality), bg);
                view.LoadTex2d(UIAssetDefine.AtLoadItem + itemData.ItemBaseDB.icon, icon);
                // Equipment shows a tier label built from AwakenEquipDB.jieLevel and the localized
                // "{0}阶" format; every other item type hides the label.
                if (itemData.ItemBaseDB.itemType == ItemType.Equip)
                {
                    var equipJieNum = (itemData.ItemBaseDB as AwakenEquipDB).jieLevel;
                    jieStage.text = string.Format(Singleton<Lang>.Ins.Get("{0}阶"), equipJieNum);
                    GameObjectUtil.SetActive(jieStage, true);
                } else
                {
                    GameObjectUtil.SetActive(jieStage, false);
                }

                // Assigning replaces the handler left by a previous binding; itemId is declared
                // inside the loop, so each closure opens its own item's pop-up.
                dropItems[index].GetComponent<S3Button>().OnClickEvent = () =>
                {
                    TipsUtils.OpenCommonItemPop(itemId);
                };
            }

            // After 0.1 s content's anchored position is set back to zero, so a reused cell does
            // not keep the previous row's scroll offset.
            Timer.Once(0.1f, () =>
            {
                (component.content.transform as RectTransform).anchoredPosition = Vector2.zero;
            });
        }

        /// <summary>
        /// Maps type 0, 1 and 2 to three head-frame images; any other type falls back to the same
        /// image as type 1.
        /// </summary>
        private string GetMonsterHeadBg(int monsterType)
        {
            switch (monsterType)
            {
                case 0:
                    return "frame_mhzd_lan01.png";
                case 1:
                    return "frame_mhzd_zi01.png";
                case 2:
                    return "frame_mhzd_cheng01.png";
                default:
                    break;
            }

            return "frame_mhzd_zi01.png";
        }

        /// <summary>
        /// Same mapping as GetMonsterHeadBg but for the row's frame art: types 0, 1 and 2 pick
        /// their own file, and any other type gets type 1's file.
        /// </summary>
        private string GetMonsterFrameBg(int monsterType)
        {
            switch (monsterType)
            {
                case 0:
                    return "frame_mhzd_lan0.png";
                case 1:
                    return "frame_mhzd_zi0.png";
                case 2:
                    return "frame_mhzd_cheng0.png";
                default:
                    break;
            }

            return "frame_mhzd_zi0.png";
        }
    }
}
