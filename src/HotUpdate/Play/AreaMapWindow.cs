/*
 * Shows the current map's picture with pooled Image icons for fog, portals, posts and boss
 * monsters, plus a leader arrow and a destination marker while moving. On show it asks AreaMapFunc
 * to load coordinates for the map. Once they are ready it sizes the picture and places the icons
 * and the leader, once per showing. Movement events start and stop a loop that repositions the
 * leader, and a tap on a walkable point of the map becomes a move order. Hiding returns the icons
 * to the pool and releases the marker.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using HotUpdate.UI;
using AOT;
using HotUpdate.UIExtern;

namespace HotUpdate.Play {
    public class AreaMapWindow : DoWindow {
        /// <summary>
        /// Sprites are filled from the SPRef list by a fixed index, so the order in the prefab
        /// must match the assignments in OnInited.
        /// </summary>
        public Sprite spNpc, spChuanSong, spNewTask, spDuiyou, spPost, spFog, spGiveTask, spDoingTask, spMonsterElite, spMonsterBoss, spMonsterNormal;

        /// <summary>
        /// Set once SetDataDelay has built the icons; OnHide clears it so the next showing rebuilds
        /// them.
        /// </summary>
        bool bSetDelay = false;

        AreaMapComponent component;
        RectTransform leaderIcon;
        Effect effect;

        private UnitManager unitManager;
        /// <summary>
        /// Supplies icon images: new ones are cloned from the iconPools template, and returned ones
        /// are reparented under mapIcons.
        /// </summary>
        private ObjectPool<Image> imgPool;

        /// <summary>
        /// Holds every image taken in FreshStaticUnitIcon, in order; fog images come first because
        /// OverLaps scans this list for them.
        /// </summary>
        List<Image> iconList = new List<Image>();
        //副本团队目标
        List<Image> teamIconList = new List<Image>();

        /// <summary>
        /// Hex colors for name labels; portals get a different color from posts and monsters.
        /// </summary>
        string normalColor = "ffffff";
        string portalColor = "85d6ff";

        /// <summary>
        /// Fog icons are drawn at 2.2 times their native size; an icon hidden by fog is one whose
        /// box is more than 15% covered by a fog box.
        /// </summary>
        float fogScale = 2.2f;
        float maxOverlapRatio = 0.15f;

        public AreaMapWindow() {
            LoadViewPrefab("AreaMap/AreaMap.prefab");
        }

        protected override void OnInited() {
            base.OnInited();
            component = new AreaMapComponent(Transform);
            unitManager = Singleton<UnitManager>.Ins;

            imgPool = new ObjectPool<Image>(
                RawimgCreate,
                0, 50,
                RawimgDestory,
                null,
                RawimgRestore);

            component.btnClose.OnClickEvent = Close;
            // Presses on the map deliver their screen point to OnBtnClickMap.
            component.map.gameObject.AddComponent<PointPos>().onPointDown = OnBtnClickMap;
            leaderIcon = component.leaderIcon.transform as RectTransform;

            spNpc = component.iconlist.GetComponent<SPRef>().refSP[0];
			spChuanSong = component.iconlist.GetComponent<SPRef>().refSP[1];
            spNewTask = component.iconlist.GetComponent<SPRef>().refSP[2];
            spDuiyou = component.iconlist.GetComponent<SPRef>().refSP[3];
			spGiveTask = component.iconlist.GetComponent<SPRef>().refSP[4];
			spDoingTask = component.iconlist.GetComponent<SPRef>().refSP[5];
            spMonsterElite = component.iconlist.GetComponent<SPRef>().refSP[6];
            spMonsterBoss = component.iconlist.GetComponent<SPRef>().refSP[7];
            spMonsterNormal = component.iconlist.GetComponent<SPRef>().refSP[8];
            spPost = component.iconlist.GetComponent<SPRef>().refSP[9];
            spFog = component.iconlist.GetComponent<SPRef>().refSP[10];
        }

        protected override void OnRegister() {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(Events.Self_MoveStart, OnStartMove);
            Singleton<EventModule>.Ins.WatchEvent(Events.Self_MoveStop, OnStopMove);
            Singleton<EventModule>.Ins.WatchEvent(EventId.SavageLand_Campfire_Open, FreshStaticUnitIcon);
            Singleton<EventModule>.Ins.WatchEvent(Events.Self_Teleport, OnHeroTeleport);
        }

        protected override void OnUnRegister() {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(Events.Self_MoveStart, OnStartMove);
            Singleton<EventModule>.Ins.RemoveEvent(Events.Self_MoveStop, OnStopMove);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.SavageLand_Campfire_Open, FreshStaticUnitIcon);
            Singleton<EventModule>.Ins.RemoveEvent(Events.Self_Teleport, OnHeroTeleport);
        }

        protected override void OnShow() {
            base.OnShow();

            // The leader arrow stays hidden until RrefreshLeaderPosition first places it.
            leaderIcon.gameObject.SetActive(false);
            // The callback may run right away when the map is unchanged, or later once the asset
            // loads.
            AreaMapFunc.LoadOffestParam(SetDataDelay);
            // Reads mapId after LoadOffestParam, which updates it before its asynchronous load, so
            // the picture and title match the current scene.
            MapBaseDB mapbaseDB = DB.Get<MapBaseDB>(AreaMapFunc.mapId);
            LoadTex2d("AtLoad/Maps/" + mapbaseDB.BaseMap + ".png", component.map);
            component.titleTxt.text = Singleton<Lang>.Ins.DBGet(mapbaseDB.BaseName);
            // A pending move target means a move is under way, so the marker and the leader loop
            // resume.
            if (GlobalModule.SelfData.movePosition != Vector2.zero)
                OnStartMove();
        }

        protected override void OnHide() {
            base.OnHide();
            // Stops the leader loop started by OnStartMove.
            Timer.Clear(RrefreshLeaderPosition);
            bSetDelay = false;
            // Images go back to the pool before the lists are cleared, so no taken icon is
            // dropped.
            for (int i = 0, imax = iconList.Count; i < imax; i++) {
                imgPool.Restore(iconList[i]);
            }

            iconList.Clear();
            teamIconList.Clear();
            if (this.effect != null) {
                effect.Release();
                effect = null;
            }
            imgPool.Clear();
        }

        protected override void OnFixedLanguage() {
            base.OnFixedLanguage();
        }

        private void SetDataDelay() {
            // Runs only after the coordinate load has returned, and only once per showing. The map
            // and the icon layer take the pw/ph size, so icon positions from fromWorldPosToUIPos
            // line up with the picture.
            if (AreaMapFunc.MapReload && !bSetDelay) {
                var v2 = new Vector2(AreaMapFunc.uiw, AreaMapFunc.uih);
                component.map.GetComponent<RectTransform>().sizeDelta = v2;
                component.mapIcons.GetComponent<RectTransform>().sizeDelta = v2;
                FreshStaticUnitIcon();
                FreshDynamicUnitIcon();

                RrefreshLeaderPosition();
                bSetDelay = true;
            }
        }

        void FreshDungeonWarPosition() {

        }

        /// <summary>
        /// 刷新当前头像
        /// </summary>
        void RrefreshLeaderPosition() {
            // Places the arrow at the body's minimap position and turns it in the UI plane so its
            // up axis follows the facing; facing (1, 0) points it right.
            var body = GlobalModule.SelfData.Unit.Body;
            if (!leaderIcon.gameObject.activeSelf)
                leaderIcon.gameObject.SetActive(true);
            leaderIcon.anchoredPosition = AreaMapFunc.fromWorldPosToUIPos(body.Position2D);
            (leaderIcon as Transform).rotation = Quaternion.LookRotation(
                Vector3.forward,
                new Vector3(body.Forward2D.x, body.Forward2D.y, 0)
            );
        }

        /// <summary>
        /// 刷新地图上的单位小图标
        /// </summary>
        void FreshStaticUnitIcon() {
            int firstIndex = 0;
            var transs = new List<Transform>();
            for (int i = 0, imax = transs.Count; i < imax; i++) {
                transs[i].SetAsLastSibling();
            }
            // firstIndex is 0, so every previous icon is returned, last first, before the rebuild.
            while (iconList.Count > firstIndex) {
                imgPool.Restore(iconList[iconList.Count - 1]);
                iconList.RemoveAt(iconList.Count - 1);
            }

            var mapdb = DB.Get<SavageLandMountainDB>(AreaMapFunc.mapId);
            // fogs is an '='-separated list of wall ids, and any fog opened by an open post or
            // campfire is dropped. Example: fogs 1=2=3, an open post with 2 and a campfire with
            // 3=2 leave only fog 1.
            var fogs = mapdb.fogs.ToIntList('=');
            var info = ManagedSingleton<SavageLandData>.Ins.GetChapterBySceneId(AreaMapFunc.mapId);
            var openList = new List<int>();
            foreach (var item in info.posts) {
                if (item.IsOpen) {
                    openList.AddRange(item.db.fogs.ToIntArr('='));
                }
            }
            foreach (var item in info.campfire) {
                if (item.IsOpen) {
                    openList.AddRange(item.db.fogs.ToIntArr('='));
                }
            }
            openList = openList.Distinct().ToList();

            fogs.RemoveAll(a => openList.Contains(a));

            // 迷雾
            for (int i = 0, imax = fogs.Count; i < imax; i++) {
                // Each fog icon sits at its wall circle's center, using x and z as the map plane,
                // is drawn 2.2 times larger and is always shown.
                var wal = new CircleWal(DB.Get<WallDB>(fogs[i]).shapeValue);
                var img = PopIMG();
                img.sprite = spFog;
                CastUIPos(img, new Vector2(wal.position3d.x, wal.position3d.z), true, fogScale);
                iconList.Add(img);
            }



            // 传送装置
            var staticList = unitManager.GetStaticUnitsByList((int)UnitType.PORTAL);
            for (int i = 0, imax = staticList.Count; i < imax; i++) {
                var portal = staticList[i] as PortalData;
                var img = PopIMG();
                // Icon prefabs need a name_txt child, which holds the translated name.
                var txt = img.transform.Find("name_txt").GetComponent<Text>();
                txt.text = Singleton<Lang>.Ins.DBGet(portal.Name);
                txt.color = ColorUtil.HexToColor(portalColor);

                img.sprite = spChuanSong;
                // With no fog left, every icon shows; otherwise an icon is hidden when a fog box
                // covers too much of it.
                CastUIPos(img, portal.Position, fogs.Count == 0);
                iconList.Add(img);
            }
            // 据点
            var staticList1 = unitManager.GetStaticUnitsByList((int)UnitType.POST);
            for (int i = 0, imax = staticList1.Count; i < imax; i++) {
                var portal = staticList1[i] as PostData;
                var img = PopIMG();
                var txt = img.transform.Find("name_txt").GetComponent<Text>();
                txt.text = Singleton<Lang>.Ins.DBGet(portal.Name);
                txt.color = ColorUtil.HexToColor(normalColor);

                img.sprite = spPost;
                CastUIPos(img, portal.Position, fogs.Count == 0);
                iconList.Add(img);
            }

            // bossMonster is a '_'-separated list of 'templateId=x=y' entries in map coordinates,
            // and entries with fewer than three numbers are skipped.
            var mlist = mapdb.bossMonster.Split('_');
            for (int i = 0, imax = mlist.Length; i < imax; i++) {
                var arr = mlist[i].ToIntArr('=');
                if (arr.Length < 3)
                    continue;
                var monsterdb = DB.Get<MonsterTemplateDB>(arr[0]);
                var pos3d = MapTools.CoordToPosition3D(new Point(arr[1], arr[2]));
                var v2 = new Vector2(pos3d.x, pos3d.z);
                var img = PopIMG();
                var txt = img.transform.Find("name_txt").GetComponent<Text>();
                txt.text = Singleton<Lang>.Ins.DBGet(monsterdb.name);
                txt.color = ColorUtil.HexToColor(normalColor);

                // Template type 1 takes the elite sprite, and any other type takes the boss
                // sprite.
                img.sprite = monsterdb.type == 1 ? spMonsterElite : spMonsterBoss;
                CastUIPos(img, v2, fogs.Count == 0);
                iconList.Add(img);
            }
        }

        void FreshDynamicUnitIcon() {
        }
        void OnHeroTeleport() {
            RrefreshLeaderPosition();
        }
        /// <summary>
        /// 英雄在移动的时候显示最终目标
        /// </summary>
        void OnStartMove() {
            // The marker is created only when none exists. Its setup callback puts it on layer 5
            // under mapIcons with zero anchors, so its position uses the same space as the icons.
            // Later move starts only reposition it.
            if (this.effect == null) {
                this.effect = EffectUtils.PlayEffecting(2000134,
                    null, Vector3.zero,
                    (Effect e) => {
                        e.SetLayer(5);
                        e.EffTrans.SetParent(this.component.mapIcons.transform, false);
                        e.EffTrans.localPosition = Vector3.zero;
                        var EffTransRectTransfrom = e.EffTrans as RectTransform;
                        EffTransRectTransfrom.anchorMin = Vector2.zero;
                        EffTransRectTransfrom.anchorMax = Vector2.zero;
                        EffTransRectTransfrom.anchoredPosition3D = AreaMapFunc.fromWorldPosToUIPos(GlobalModule.SelfData.movePosition);

                    });
            } else if (effect.EffTrans) {
                (effect.EffTrans as RectTransform).anchoredPosition3D = AreaMapFunc.fromWorldPosToUIPos(GlobalModule.SelfData.movePosition);
            }
            // Keeps refreshing the leader through Timer.FrameLoop until OnStopMove or OnHide
            // clears it.
            Timer.FrameLoop(30, RrefreshLeaderPosition);
        }
        void OnStopMove() {
            if (effect != null) {
                effect.Release();
                effect = null;
            }
            // After the loop stops, one last refresh places the arrow at the stop position.
            Timer.Clear(RrefreshLeaderPosition);
            RrefreshLeaderPosition();
        }

        void OnBtnClickMap(Vector2 pos) {
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
                    component.map.transform as RectTransform,
                    pos, Singleton<UIController>.Ins.UiCamera, out Vector2 pos0)) {
                // The local point is measured from the map's pivot, and adding half the picture
                // size shifts it to the lower-left origin the icons use, treating the pivot as
                // centered. For example, size (1000, 800) and local point (-100, 50) give (400,
                // 450).
                Vector2 realPos0 = AreaMapFunc.fromUIPosToWorldPos(pos0 + new Vector2(AreaMapFunc.uiw, AreaMapFunc.uih) * 0.5f);
                if (!MoveUtil.IsWalkable(realPos0)) {
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("无法寻路到目的地"));
                    return;

                }
                // Besides being walkable, the hero's position and the target must also pass
                // WallLogicer's check before the move order is sent.
                if (!Singleton<WallLogicer>.Ins.CheckAvailable(
                        GlobalModule.SelfData.Unit.Body.Position2D, realPos0, false)) {
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("无法寻路到目的地"));
                    return;
                }
                LeaderUtils.Move(realPos0, 0, 0, true);
            }
        }
        /// <summary>
        /// Pooled images can keep old label text, so it is cleared. Zero anchors make
        /// anchoredPosition measure from the icon layer's lower-left corner, the same origin
        /// OnBtnClickMap uses.
        /// </summary>
        Image PopIMG() {
            var img = imgPool.Take();
            img.raycastTarget = false;
            GameObjectUtil.SetActive(img, true);
            if (img.gameObject && component.mapIcons.gameObject) {
                var trans = img.transform;
                trans.SetParent(component.mapIcons.transform, false);
                trans.Find("name_txt").GetComponent<Text>().text = "";
                trans.localScale = Vector3.one;
                var rt = img.rectTransform;
                rt.anchorMin = Vector2.zero;
                rt.anchorMax = Vector2.zero;
            }
            return img;
        }

        void CastUIPos(Image img, Vector2 worldpos, bool isShow = true, float scale = 1) {
            // Native size is set before the scale, so the scale multiplies the sprite's own size,
            // and the overlap test runs only after positioning.
            img.SetNativeSize();
            img.rectTransform.anchoredPosition3D = AreaMapFunc.fromWorldPosToUIPos(worldpos);
            img.transform.localScale = Vector3.one * scale;
            if (!isShow)
                GameObjectUtil.SetActive(img, !OverLaps(img));
        }

        private bool OverLaps(Image img) {
            // Only images whose sprite name equals the fog sprite's are compared, and the first
            // one over maxOverlapRatio decides. The image under test is not yet in iconList, so it
            // is never compared with itself.
            bool OverLaps = false;
            var rt = img.GetComponent<RectTransform>();
            var rect = GetRect(rt);
            foreach (var item in iconList) {
                if (item.sprite.name != spFog.name)
                    continue;
                rt = item.GetComponent<RectTransform>();
                var rect0 = GetRect(rt);
                if (rect0.Overlaps(rect)) {
                    var ir = GetIntersection(rect0, rect);
                    float Area = ir.width * ir.height;

                    float Area0 = rect.width * rect.height;
                    // The ratio uses the icon's own area. Example: a 10x10 overlap on a 20x20 icon
                    // is 0.25, which is over 0.15 and hides the icon.
                    if (Area / Area0 > maxOverlapRatio) {
                        OverLaps = true;
                        break;
                    }
                }
            }
            return OverLaps;
        }

        /// <summary>
        /// rect.size ignores localScale, so the box is the native size, centered on
        /// anchoredPosition.
        /// </summary>
        private Rect GetRect(RectTransform rectTransform) {
            Vector2 size = rectTransform.rect.size;
            return new Rect(rectTransform.anchoredPosition - size / 2, size);
        }

        /// <summary>
        /// Example: (0, 0, 20, 20) and (10, 10, 20, 20) meet in (10, 10, 10, 10), while boxes that
        /// only touch give Rect.zero.
        /// </summary>
        private Rect GetIntersection(Rect rect1, Rect rect2) {

            float xMin = Mathf.Max(rect1.xMin, rect2.xMin);
            float xMax = Mathf.Min(rect1.xMax, rect2.xMax);
            float yMin = Mathf.Max(rect1.yMin, rect2.yMin);
            float yMax = Mathf.Min(rect1.yMax, rect2.yMax);

            // 检查是否存在交集
            if (xMax > xMin && yMax > yMin) {
                // 返回交集区域的矩形
                return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
            } else {
                // 如果没有交集，返回空矩形
                return Rect.zero;
            }
        }

        Image RawimgCreate() {
            Image image = GameObject.Instantiate(component.iconPools.gameObject).GetComponent<Image>();
            return image;
        }

        void RawimgDestory(Image img) {
            if (img != null) {
                GameObject.Destroy(img.gameObject);
            }
        }

        void RawimgRestore(Image img) {
            img.transform.SetParent(component.mapIcons.transform);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas) {
            // Registers the container as the window's pop area.
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }
    }
}
