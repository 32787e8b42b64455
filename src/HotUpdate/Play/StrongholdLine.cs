/*
 * Draws one walking route on the stronghold map: a Catmull-Rom curve through the path cells' local
 * positions, arrow images spaced along it, and a player marker with a head icon and a unit model.
 * CreateLine prepares everything from a walk record. UpdatePlayerPosition is then called
 * repeatedly to move the marker by server time and scroll the arrows. RestoreTriangles hides the
 * route and returns the model. While loadMask is on, each update also pans rect to follow the
 * player, until the mask is clicked.
 */
using System.Collections.Generic;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class StrongholdLine {
        BaseView view;
        GameObject parent;
        GameObject mask;
        GameObject go;
        RectTransform player;
        Transform triangleParent;
        Image trianglePrefab;

        RectTransform rect;
        
        List<Image> triangles = new List<Image>();

        Image headBg;
        Image head;
        Transform model;
        Image line;
        
        int   triangleCount;
        
        CatmullRomSpline curve;

        float totalTime;
        long  endTime;
        
        public StrongholdWalkInfo walkInfo;
        float speed = 2f;
        UIUnit unit;
        
        float lastPosX;
        
        public bool   loadMask;

        float timeParameter;
        
        public bool IsEnd => ServerTime.Ins.Time > endTime;

        public StrongholdLine(BaseView view , RectTransform rect , GameObject parent , GameObject go) {
            this.go = go;
            this.view = view;
            this.parent = parent;
            this.rect = rect;
            player = go.transform.Find("Player").GetComponent<RectTransform>();
            headBg = go.transform.Find("Player/HeadBg").GetComponent<Image>();
            head = go.transform.Find("Player/HeadBg/Head").GetComponent<Image>();
            model = go.transform.Find("Player/Model");
            line = go.transform.Find("Player/Line").GetComponent<Image>();
            mask = go.transform.Find("Mask").gameObject;
            triangleParent = go.transform.Find("Triangles");
            trianglePrefab = go.transform.Find("TriangleItem").GetComponent<Image>();
            mask.GetComponent<S3Button>().OnClickDownEvent = OnClick;
        }
        
        public void RestoreTriangles() {
            loadMask = false;
            GameObjectUtil.SetActive(go, false);
            UnLoadModel();
        }

        public void CreateLine(StrongholdWalkInfo walkInfo , bool loadMask) {
            this.walkInfo = walkInfo;
            // Three arrows per two path cells, rounded down; for example, a five-cell path gives
            // 7.
            triangleCount = walkInfo.path.Count * 3 / 2;
            curve = new CatmullRomSpline(walkInfo.path.ConvertAll(x => (Vector3)x.GetLocalPosition()));
            endTime = walkInfo.endWalkTime;
            totalTime = walkInfo.totalTime;
            go.transform.SetParent(parent.transform);
            // The follow mask is shown only for the local hero's own walk, and only when the
            // caller asks for it.
            if (loadMask && GlobalModule.SelfData.HeroId.IsSame(walkInfo.hero.Id)) {
                this.loadMask = true;
                GameObjectUtil.SetActive(mask , true);
            }
            else {
                this.loadMask = false;
                GameObjectUtil.SetActive(mask , false);
            }
            // Position and scale are reset after reparenting so the route sits at the parent's
            // origin at unit scale.
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            GameObjectUtil.SetActive(go , true);
            LoadTriangle();
            LoadPlayer();
        }
        
        void LoadPlayer() {
            view.LoadTex2d(UIConfigure.GetHeadIcon(walkInfo.hero.HeadID), head);
            bool isGuild = ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(walkInfo.hero.Gid);
            string name = isGuild ? "icon_jdz_41.png" : "icon_jdz_42.png";
            view.LoadTex2d(UIAssetDefine.AtLoadStronghold + name, headBg);
            string lineName = isGuild ? "icon_jdz_22.png" : "icon_jdz_23.png";
            view.LoadTex2d(UIAssetDefine.AtLoadStronghold + lineName , line);
            LoadModel();
        }
        
        void LoadTriangle() {
            // Arrow images are reused across lines: all are hidden first, the list grows only when
            // more are needed, and any surplus stays hidden.
            foreach (var tri in triangles)
                GameObjectUtil.SetActive(tri , false);
            for (int i = 0; i < triangleCount; i++) {
                if (triangles.Count < i + 1) {
                    var obj = Object.Instantiate(trianglePrefab, triangleParent);
                    triangles.Add(obj);
                }
                // Arrows are spread evenly from t 0 to 1, so with 7 arrows they sit at steps of
                // 1/6 along the curve.
                var pointT   = (float)i / (float)(triangleCount - 1);
                var position = curve.GetPoint(pointT);
                var triangle = triangles[i];
                GameObjectUtil.SetActive(triangle, true);
                triangle.transform.localScale = Vector3.one;
                string name = ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(walkInfo.hero.Gid) ? "icon_jdz_16.png" : "icon_jdz_17.png";
                view.LoadTex2d(UIAssetDefine.AtLoadStronghold + name, triangle);
                triangle.GetComponent<RectTransform>().anchoredPosition3D = position;
                SetTriangleDirection(triangle, pointT);
            }
        }

        void LoadModel() {
            if (unit != null)
                unit.LoadUnitMode(888889);
            else {
                unit = UnitFactory.Ins.Take<UIUnit>(1000);
                unit.SetParent(model);
                unit.LoadUnitMode(888889);
                unit.doShow = true;
                unit.Body.SetPostion(Vector2.zero);
                unit.Body.SetActive(true);
            }
            // The initial facing matches later updates: Vector3.right when travel goes toward
            // smaller x, Vector3.left when it goes toward larger x.
            if (curve.path[0].x > curve.path[curve.path.Count - 1].x)
                unit.Body.SetForward(Vector3.right);
            else
                unit.Body.SetForward(Vector3.left);
            lastPosX = curve.path[0].x;
        }
        
        void UnLoadModel(){
            if (unit != null) {
                unit.Release();
                UnitFactory.Ins.Recover(unit);
                unit = null;
            }
        }
        
        void SetTriangleDirection(Image triangle , float t) {
            // The angle of the negated curve direction, in degrees, becomes the z rotation; a zero
            // direction leaves the previous rotation in place.
            Vector3 dir = -curve.GetDirection(t);
            if (dir != Vector3.zero) {
                float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
                triangle.transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
            }
        }

        public void UpdatePlayerPosition() {
            if (endTime > ServerTime.Ins.Time) {
                // Progress is the elapsed share of totalTime; for example, 2500 left before
                // endTime with totalTime 10 gives 1 - 2.5/10 = 0.75.
                float pointT   = 1f - ((float)(endTime - ServerTime.Ins.Time) * 0.001f / totalTime);
                var   position = curve.GetPoint(pointT);
                player.anchoredPosition3D = position;
                
                // The arrow offset grows by speed/triangleCount per second and wraps with % 1
                // below, so arrows slide along the curve and re-enter at the start.
                timeParameter += speed * Time.deltaTime / triangleCount;

                for (int i = 0; i < triangleCount; i++) {
                    float t        = (i / (float)(triangleCount - 1) + timeParameter) % 1f;
                    var   triangle = triangles[i];
                    triangle.GetComponent<RectTransform>().anchoredPosition3D = curve.GetPoint(t);
                    SetTriangleDirection(triangle, t);
                }
                unit.Body.SetForward(position.x > lastPosX ? Vector3.left : Vector3.right);
                lastPosX = position.x;
                // Moves rect opposite to the player, scaled by its own scale, so the player holds
                // a fixed spot on screen.
                if (loadMask)
                    rect.anchoredPosition = -position * rect.localScale.x;
            }
        }

        public Vector3 GetCurPosition() {
            if (endTime > ServerTime.Ins.Time) {
                float pointT = 1f - ((float)(endTime - ServerTime.Ins.Time) * 0.001f / totalTime);
                return curve.GetPoint(pointT);
            }
            // Once the walk has ended, this returns zero rather than the end of the path.
            return Vector3.zero;
        }

        void OnClick() {
            // Clicking the mask only turns following off; it is turned back on only by another
            // CreateLine call.
            if(loadMask) {
                loadMask = false;
                GameObjectUtil.SetActive(mask , false);
            }
        }
    }
}
