/*
 * Team slot that shows either one actor or an empty cell. SetData stores the actor, team, cell and
 * click callback and calls Refresh. Refresh either loads the actor's model and fills element,
 * quality, leader mark and weapon spirit, or shows the add button with a lock or plus sign
 * depending on whether the cell is open. The UIUnit model is taken from UnitFactory on first use
 * and reused for later actors until Release returns it. Slot clicks reach the callback only for
 * open cells, the leader button sends a leader request for this team and cell, and the weapon
 * spirit icon opens its selection window.
 */
using System.Collections.Generic;
using HotUpdate.UIExtern;
using AOT;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class TeamActorItem
    {
        private readonly S3Button pointBtn;

        private readonly Image ele_Ima;

        private readonly Transform modelParent;

        private readonly GameObject add_Btn;

        private readonly Text qualityTxt;

        private readonly Text star_Txt;

        private readonly Text lv_Txt;

        private readonly Text qua_Txt;

        private readonly Transform point;

        //锁上的状态
        private readonly Transform lockIcon;

        //锁下的状态
        private readonly Transform addIcon;

        private readonly RectTransform layout;

        private readonly Transform weaonSpirit;

        private readonly Image weaonSpiritQuaImg;

        private readonly Image weaonSpiritIconImg;

        private readonly S3Button leaderBtn;

        private readonly Text leaderTxt;

        private readonly Image leaderOnIma;

        private readonly Transform left;

        private readonly Transform right;

        private readonly Transform left_on;

        private readonly Transform right_on;

        private BaseView baseView;

        /// <summary>
        /// Receives this slot's cell index when an open slot is clicked.
        /// </summary>
        private System.Action<int> clickAc;

        private UIUnit unit;
        /// <summary>
        /// Built from the slot button's PointEvent and button. It is bound to the model unit by
        /// LoadModel and unbound by Release.
        /// </summary>
        private UnitRocker rocker;
        private ActorInfo actor;
        private int teamId;
        private int cell;

        private int wuxing = 0;

        public TeamActorItem(Transform transform, BaseView baseView)
        {
            this.baseView = baseView;
            pointBtn = transform.GetComponent<S3Button>();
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

            pointBtn.OnClickEvent = OnBtnClick;

            leaderBtn = transform.Find("Leader").GetComponent<S3Button>();
            leaderBtn.OnClickEvent = OnClickLeaderSet;
            leaderOnIma = transform.Find("Leader/LeaderOnIma").GetComponent<Image>();
            leaderTxt = transform.Find("Leader/LeaderTxt").GetComponent<Text>();

            point = transform.Find("EffectPoint").transform;
            left = transform.Find("top_left");
            right = transform.Find("top_right");
            left_on = transform.Find("top_left/equip_bg_on");
            right_on = transform.Find("top_right/equip_bg_on");

            weaonSpirit.GetComponent<S3Button>().OnClickEvent = OnOpenWeaponSpiritSelectPanel;
        }
        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(ActorInfo actor, int teamId, int cell, System.Action<int> clickAc, int wuxing = 0)
        {
            this.actor = actor;
            this.teamId = teamId;
            this.cell = cell;
            this.clickAc = clickAc;
            this.wuxing = wuxing;
            leaderTxt.text = Singleton<Lang>.Ins.Get("首发");

            Refresh();
        }
        /// <summary>
        /// 数据刷新
        /// </summary>
        public void Refresh()
        {
            if (actor != null)
            {
                LoadModel(actor.db.asset);
                GameObjectUtil.SetActive(add_Btn.gameObject, false);
                GameObjectUtil.SetActive(ele_Ima.gameObject, true);
                GameObjectUtil.SetActive(qualityTxt.gameObject, true);
                GameObjectUtil.SetActive(leaderBtn,true);
                // The leader mark and text show only when this cell is the team's leader cell.
                int leaderCell = ManagedSingleton<ActorData>.Ins.GetLeaderCell(teamId);
                GameObjectUtil.SetActive(leaderOnIma, leaderCell == cell);
                GameObjectUtil.SetActive(leaderTxt, leaderCell == cell);
                UIConfigure.SetWuXingIcon(actor.db.wuxing, baseView, ele_Ima);
                qualityTxt.text = UIConfigure.GetSpriteByQua(actor.db.quality);
                // The layout shifts left 12 units per character of the quality text, plus 4. For
                // example, a 3-character text gives x = -40, with y fixed at -125.
                layout.anchoredPosition = new Vector2(qualityTxt.text.Length * -12 - 4, -125);

                ItemEntity itemData = ManagedSingleton<WeaponSpiritData>.Ins.GetInfoByActorId(actor.db.id);
                InitWeaponSpirit(itemData);

                // Even race values enlarge and highlight the right top marker, odd values the left
                // one. For example, race 3 gives left 1.05 with its highlight on and right 0.95
                // with its highlight off.
                if (actor.db.race % 2 == 0)
                {
                    left.transform.localScale = Vector3.one * 0.95f;
                    GameObjectUtil.SetActive(left_on, false);
                    right.transform.localScale = Vector3.one * 1.05f;
                    GameObjectUtil.SetActive(right_on, true);
                }
                else
                {
                    left.transform.localScale = Vector3.one * 1.05f;
                    GameObjectUtil.SetActive(left_on, true);
                    right.transform.localScale = Vector3.one * 0.95f;
                    GameObjectUtil.SetActive(right_on, false);
                }
            }
            else
            {
                // An empty slot hides the weapon spirit and leader button and resets both markers
                // to scale 1 with highlights off.
                InitWeaponSpirit(null);
                bool isOpen = ManagedSingleton<ActorData>.Ins.CellIsOpen(cell);
                GameObjectUtil.SetActive(add_Btn.gameObject, true);
                GameObjectUtil.SetActive(lockIcon, !isOpen);
                GameObjectUtil.SetActive(addIcon, isOpen);
                GameObjectUtil.SetActive(ele_Ima.gameObject, false);
                GameObjectUtil.SetActive(qualityTxt.gameObject, false);
                GameObjectUtil.SetActive(leaderBtn, false);
                // The body is only hidden, not returned to the factory, so LoadModel can reuse the
                // unit for the next actor.
                if (unit != null) unit.Body.SetActive(false);

                left.transform.localScale = Vector3.one;
                right.transform.localScale = Vector3.one;
                GameObjectUtil.SetActive(left_on, false);
                GameObjectUtil.SetActive(right_on, false);
            }
        }

        public void InitWeaponSpirit(ItemEntity itemData)
        {
            if (itemData != null)
            {
                // itemBaseDB must be a WeaponSpiritDB. Its actorQuality picks the hexagon frame
                // and its icon picks the image.
                baseView.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaHexagonImg((itemData.itemBaseDB as WeaponSpiritDB).actorQuality), weaonSpiritQuaImg);
                baseView.LoadTex2d(UIAssetDefine.AtLoadItem + (itemData.itemBaseDB as WeaponSpiritDB).icon, weaonSpiritIconImg);
                GameObjectUtil.SetActive(weaonSpirit, true);
            }
            else
            {
                GameObjectUtil.SetActive(weaonSpirit, false);
            }
        }
        /// <summary>
        /// 加载人物模型
        /// </summary>
        public void LoadModel(int asset)
        {
            // A unit that already exists swaps the model and is shown again. Re-validating the angle keeps the
            // rocker's rotation consistent with the new model.
            if (unit != null)
            {
                unit.LoadHeroModel(asset);
                unit.Body.SetActive(true);
                rocker.ValidateAngle();
            }
            else
            {
                // The first call takes a UIUnit from UnitFactory, places its body at (0, -300,
                // -250) under modelParent, and binds the rocker to it.
                unit = Singleton<UnitFactory>.Ins.Take<UIUnit>(2);
                unit.SetParent(modelParent);
                unit.LoadHeroModel(asset);
                unit.doShow = true;
                unit.Body.SetPostion(new Vector3(0, -300, -250));
                unit.Body.SetActive(true);
                rocker.SetUnit(unit);
            }
        }

        private void OnBtnClick()
        {
            // A closed cell stops here, so clickAc only ever receives open cells.
            if (!ManagedSingleton<ActorData>.Ins.CellIsOpen(cell, true))
            {
                return;
            }
            clickAc?.Invoke(cell);
        }

        /*角色武器之灵*/
        void OnOpenWeaponSpiritSelectPanel()
        {
            if (actor != null)
            {
                // An empty slot ignores the click. Otherwise the window opens on the PopUI layer
                // with the actor's db id.
                Singleton<WindowManager>.Ins.Open<WeaponSpiritSelectWindow>(UIRootType.PopUI, actor.db.id);
            }
        }

        public void RefreshActor()
        {
            // Re-reads this slot's actor from ActorData for the stored team, indexed by cell, then
            // redraws.
            var dic = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(teamId);
            ActorInfo actorData = dic[cell];
            actor = actorData;
            Refresh();
        }

        public void SetLeader(bool isLeader)
        {
            // Empty slots ignore this, so the leader mark never shows without an actor.
            if (actor != null)
            {
                GameObjectUtil.SetActive(leaderOnIma, isLeader);
                GameObjectUtil.SetActive(leaderTxt, isLeader);
            }
        }

        public void SetLeaderDisable()
        {
            GameObjectUtil.SetActive(leaderBtn, false);
        }

        public void PlayEffect()
        {
            EffectUtils.PlayEffect(2100001, point, point.position);
        }

        /// <summary>
        /// The unit is unbound from the rocker and recovered to the factory, then cleared so a
        /// later LoadModel takes a fresh unit.
        /// </summary>
        public void Release()
        {
            if (unit != null)
            {
                unit.Release();
                rocker.SetUnit(null);
                Singleton<UnitFactory>.Ins.Recover(unit);
                unit = null;
            }
        }

        void OnClickLeaderSet()
        {
            // Only sends the request. The leader mark changes only through a later Refresh or
            // SetLeader.
            BaseRequester<ActorRequester>.Ins.OnActorLeaderSet(teamId, cell);
        }
    }
}
