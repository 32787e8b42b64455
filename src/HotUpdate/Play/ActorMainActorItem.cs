/*
 * Drives one team slot on the main actor screen. The window constructs it from the slot's prefab,
 * SetData binds an actor and cell index, and Refresh switches between showing a pooled 3D hero
 * model with its labels and showing an add or lock button for an empty slot. RefreshActor re-reads
 * the team list for the same cell and redraws only when the actor reference changed. Release
 * returns the pooled unit and unregisters the highlight; it must run before the item is discarded.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate;
using HotUpdate.UIExtern;
using HotUpdate.Asset;
using AOT;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 主界面上阵角色展示项
    /// </summary>
    public class ActorMainActorItem
    {
        private Transform transform;
        // 拖拽属性按钮
        private S3Button pointBtn;
        // 属性图标
        private Image ele_Ima;
        // 模型父节点
        private Transform modelParent;
        // 高亮
        private GameObject HD;
        // 添加按钮
        private GameObject add_Btn;
        // 品质图标
        private Text qualityTxt;
        // 星级
        private Text star_Txt;
        // 等级
        private Text lv_Txt;
        // 品质
        private Text qua_Txt;
        // 特效点
        private Transform point;
        // 锁
        private Transform lockIcon;
        // 加号
        private Transform addIcon;
        // 装备
        private Transform left;
        private Transform right;
        // 装备勾选
        private Transform left_on;
        private Transform right_on;

        private RectTransform layout;
        private Transform weaonSpirit;
        private Image weaonSpiritQuaImg;
        private Image weaonSpiritIconImg;

        // 单位展示
        private UIUnit unit;
        private UnitRocker rocker;
        // 角色个人信息
        private ActorInfo actor;
        // 下标
        private int cell;

        // 所属窗口
        ActorMainWindow win;

        /// <summary>
        /// Every path below must exist under the slot prefab, since Transform.Find returns null and
        /// the following GetComponent or Find call would then throw.
        /// </summary>
        public ActorMainActorItem(Transform transform, ActorMainWindow win)
        {
            this.win = win;
            this.transform = transform;
            pointBtn = transform.GetComponent<S3Button>();
            // The rocker wraps the PointEvent and button on the root and has no unit until
            // LoadModel first creates one.
            rocker = new UnitRocker(pointBtn.transform.GetComponent<PointEvent>(), pointBtn);
            ele_Ima = transform.Find("Layout/Ele_Ima").GetComponent<Image>();
            qualityTxt = transform.Find("Layout/Ele_Ima/QualityTxt").GetComponent<Text>();
            modelParent = transform.Find("ModelParent").transform;
            add_Btn = transform.Find("Add_Btn").gameObject;
            lockIcon = transform.Find("Add_Btn/LockIcon");
            addIcon = transform.Find("Add_Btn/AddIcon");
            layout = transform.Find("Layout") as RectTransform; 
            weaonSpirit = transform.Find("Layout/WeaponSpirit");
            weaonSpiritQuaImg = weaonSpirit.Find("qua_img").GetComponent<Image>();
            weaonSpiritIconImg = weaonSpirit.Find("icon_img").GetComponent<Image>();
            left = transform.Find("top_left");
            right = transform.Find("top_right");
            left_on = transform.Find("top_left/equip_bg_on");
            right_on = transform.Find("top_right/equip_bg_on");
            HD = transform.Find("HD").gameObject;
            
            // 打开角色选择界面
            pointBtn.OnClickEvent = OnOpenSelect;
            point = transform.Find("EffectPoint").transform;
            weaonSpirit.GetComponent<S3Button>().OnClickEvent = OnOpenWeaponSpiritSelectPanel;
        }

        // 设置数据
        public void SetData(ActorInfo actor, int cell)
        {
            this.actor = actor;
            this.cell = cell;
            // The highlight id is built from the Play module, the Actor function and the cell, and
            // Release rebuilds it from the current cell to unregister.
            AOT.Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID((long)ModuleId.Play, (long)FunctionId.Actor, cell), HD);
            Refresh();
        }

        // 刷新样式
        public void Refresh()
        {
            if (actor != null)
            {
                LoadModel(actor.db.asset);
                GameObjectUtil.SetActive(add_Btn.gameObject, false);
                GameObjectUtil.SetActive(ele_Ima.gameObject, true);
                GameObjectUtil.SetActive(qualityTxt.gameObject, true);
                UIConfigure.SetWuXingIcon(actor.db.wuxing, win, ele_Ima);
                qualityTxt.text = UIConfigure.GetSpriteByQua(actor.db.quality);
                // The layout shifts left by 12 per character of the quality text plus 4; for
                // example, a 3-character text gives x = 3 * -12 - 4 = -40 at y -120.
                layout.anchoredPosition = new Vector2(qualityTxt.text.Length * -12 - 4, -120);
                // An even race value enlarges the right badge to 1.1 and shows its tick while
                // shrinking the left to 0.9; an odd value does the reverse.
                if (actor.db.race % 2 == 0)
                {
                    left.transform.localScale = Vector3.one * 0.9f;
                    GameObjectUtil.SetActive(left_on, false);
                    right.transform.localScale = Vector3.one * 1.1f;
                    GameObjectUtil.SetActive(right_on, true);
                }
                else
                {
                    left.transform.localScale = Vector3.one * 1.1f;
                    GameObjectUtil.SetActive(left_on, true);
                    right.transform.localScale = Vector3.one * 0.9f;
                    GameObjectUtil.SetActive(right_on, false);
                }
            }
            else
            {
                // For an empty slot, the open check decides whether the lock icon or the plus icon
                // shows.
                bool isOpen = ManagedSingleton<ActorData>.Ins.CellIsOpen(cell, false,false, false);
                GameObjectUtil.SetActive(add_Btn.gameObject, true);
                GameObjectUtil.SetActive(lockIcon, !isOpen);
                GameObjectUtil.SetActive(addIcon, isOpen);
                GameObjectUtil.SetActive(ele_Ima.gameObject, false);
                GameObjectUtil.SetActive(qualityTxt.gameObject, false);
                // 隐藏模型
                if (unit != null)
                {
                    // The unit is only hidden, not released, so a later LoadModel reuses it.
                    unit.Body.SetActive(false, false);
                }
                left.transform.localScale = Vector3.one;
                right.transform.localScale = Vector3.one;
                GameObjectUtil.SetActive(left_on, false);
                GameObjectUtil.SetActive(right_on, false);
            }
        }

        // 武魂信息
        public void InitWeaponSpirit(ItemEntity itemData)
        {
            if (itemData != null)
            {
                // itemBaseDB must be a WeaponSpiritDB; otherwise the cast yields null and reading
                // actorQuality throws.
                WeaponSpiritDB spiritDB = itemData.itemBaseDB as WeaponSpiritDB;
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaHexagonImg(spiritDB.actorQuality), weaonSpiritQuaImg, null, false);
                win.LoadTex2d(UIAssetDefine.AtLoadItem + spiritDB.icon, weaonSpiritIconImg, null, false);
                GameObjectUtil.SetActive(weaonSpirit, true);
            }
            else
            {
                GameObjectUtil.SetActive(weaonSpirit, false);
            }
        }

        // 加载模型
        public void LoadModel(int asset)
        {
            // Once created, the unit is kept and only its hero model is reloaded, then the rocker
            // re-checks its angle.
            if (unit != null)
            {
                unit.LoadHeroModel(asset, null, false, false);
                rocker.ValidateAngle();
            }
            else
            {
                // The first load takes a HeroUnit from the factory pool, parents it under
                // modelParent, places it at (0, -300, -250), shows it and hands it to the rocker.
                unit = AOT.Singleton<UnitFactory>.Ins.Take<UIUnit>((int)UnitType.HeroUnit);
                unit.SetParent(modelParent);
                unit.LoadHeroModel(asset, null, false, false);
                unit.doShow = true;
                unit.Body.SetPostion(new Vector3(0, -300, -250), false);
                unit.Body.SetActive(true, false);
                rocker.SetUnit(unit);
            }
        }

        // 打开角色选择界面
        private void OnOpenSelect()
        {
            // 先判断是否开启英雄替换功能
            string error = "";
            // IsOpened fills error through ref, and that text is shown as a tip when the feature
            // is closed.
            if (!AOT.Singleton<SystemOpener>.Ins.IsOpened((int)ModuleId.Play, ref error))
            {
                TipsUtils.OpenTips(error);
                return;
            }
            // 判断格子是否解锁
            if (!ManagedSingleton<ActorData>.Ins.CellIsOpen(cell, true, false, false))
            {
                return;
            }
            // actor may be null here, so the selection window is opened for an empty slot as well.
            AOT.Singleton<WindowManager>.Ins.Open<ActorSelectWindow>(UIRootType.UI, new ActorSelectWindow.Data()
            {
                actor = this.actor,
                cell = cell
            });
        }

        public void RefreshActor()
        {
            // The comparison is by reference, so reassigning the same ActorInfo object neither
            // redraws nor plays the effect.
            var actor = ManagedSingleton<ActorData>.Ins.MainTeam[cell];
            if (this.actor != actor)
            {
                this.actor = actor;
                Refresh();
                // 播放替人特效
                if (this.actor != null && this.actor.proto != null)
                {
                    EffectUtils.PlayEffect(2100001, point, point.position);
                }
            }
        }

        #region 武魂选择
        private void OnOpenWeaponSpiritSelectPanel()
        {
            // The team list is read again rather than using the cached actor, and an empty cell
            // opens nothing.
            var curActor = ManagedSingleton<ActorData>.Ins.MainTeam[cell];
            if (curActor != null)
            {
                AOT.Singleton<WindowManager>.Ins.Open<WeaponSpiritSelectWindow>(UIRootType.PopUI, curActor.db.id);
            }
        }
        #endregion

        /// <summary>
        /// 将HeroView释放到池
        /// </summary>
        public void Release()
        {
            if (unit != null)
            {
                unit.Release();
                rocker.SetUnit(null);
                AOT.Singleton<UnitFactory>.Ins.Recover(unit);
                // Clearing the field makes the next LoadModel take a fresh unit from the pool.
                unit = null;
            }
            // The highlight is unregistered even when no unit was ever loaded.
            AOT.Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID((long)ModuleId.Play, (long)FunctionId.Actor, cell));
        }
    }
}
