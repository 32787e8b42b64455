/*
 * Drives a dropped item on the map. CreateUnit takes a pooled UnitDropItem, places it on its grid
 * cell and loads one of two assets: a configured model with random facing (itemType 1 with a
 * positive dropModel), or a generic drop prefab whose icon and quality textures are loaded
 * separately. Dropping moves the item along a Bezier arc from a start point to the body's resting
 * spot, or shows it at once when the arc is skipped. If the transform is not ready yet,
 * OnAssetLoad starts the arc later from the saved start. Show and OnTweenComplete stamp
 * dropCompleteTime, which together with the dropping flag gates PickEnabled.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Asset;
using HotUpdate.Event;
using System;
using UnityEngine;

namespace HotUpdate.Play
{
    public class DropItemData : UnitData
    {
        public override int Type
        {
            get { return 4; }
        }

        public long ownerId;
        public int teamId;
        public long dropTime;
        public long pickTime;
        public int count;
        public int existTime;
        public int dropModel;
        public int quality;
        public int itemType;
        public int itemId;
        public bool triggerEvent=false;
        /// <summary>
        /// 图标路径
        /// </summary>
        public string sprite;
        /// <summary>
        /// 品质底图路径
        /// </summary>
        public string qualityImage;

        /// <summary>
        /// Holds Time.time from when the item came to rest; PickEnabled waits one second past it.
        /// </summary>
        private float dropCompleteTime = 0f;
        /// <summary>
        /// 是否可拾取
        /// </summary>
        public bool PickEnabled
        {
            // For example, an item that lands at 10.2 s becomes pickable at 11.2 s, provided it is
            // active, no longer dropping and auto-pick is on.
            get { return Actived && !dropping && autoPickEnabled && Time.time - dropCompleteTime >= 1; }
        }

        /// <summary>
        /// 是否正在飘落
        /// </summary>
        private bool dropping = false;

        private int assetType;

        private int spriteSer;
        private int quiltySer;

        public bool triggerTimeOverEvent = false;

        protected bool ShowQuilityAni
        {
            get
            {
                return true;
            }
        }

        protected bool PlayDroppingTween
        {
            get
            {
                return true;
            }
        }

        private Vector3 end = Vector3.zero;
        private Vector3 start = Vector3.zero;

        public bool autoPickEnabled = true;

        /// <summary>
        /// 飘落
        /// </summary>
        public void Dropping(Vector3 start)
        {
            // Only an item that is neither shown nor released can start. Show and DoDroping both
            // set it active, so repeat calls do nothing.
            if (Released || Actived)
            {
                return;
            }
            this.start = start;
            // end is wherever CreateUnit's SetCoord put the body, so CreateUnit must run before
            // this.
            this.end = Unit.Body.Position3D;
            if (!PlayDroppingTween)
            {
                Show();
                return;
            }
            // Distances of 0.5 or less, or any time scale other than 1, skip the arc and show the
            // item in place.
            if ((start - end).magnitude <= 0.5f || Time.timeScale != 1f)
            {
                Show();
                return;
            }
            // With no transform yet, the stored start lets OnAssetLoad run the arc after loading.
            if (!Unit.Body.Trans)
            {
                return;
            }
            DoDroping();
        }

        public void Show()
        {
            if (Released || Actived)
            {
                return;
            }
            // Showing without an arc still starts the one-second pick delay from this moment.
            dropCompleteTime = Time.time;
            SetActive(true, true);
            ValidateQuilityAni();
            if (triggerEvent)
            {
                Singleton<EventModule>.Ins.TriggerEvent(Events.DropItem_Showed, null, this);
            }
        }


        public override bool CreateUnit()
        {
            if (Unit != null)
            {
                return true;
            }

            // 使用对象池创建单位对象
            Unit = Singleton<UnitFactory>.Ins.Take<UnitDropItem>(this);
            DropItemBody body = Unit.Body as DropItemBody;

            // 设置位置
            body.SetCoord(new Point(x, y));

            string assetName = string.Empty;
            bool isSpine = false;
            if (itemType == 1 && dropModel > 0)
            {
                // If the ModelDB lookup fails or gives an empty model name, the fixed fallback
                // model below is used.
                body.SetForward(UnityEngine.Random.Range(0f, 360f));
                assetType = 1;
                //资源
                
                if(dropModel>0)
                {
                    ModelDB db = DB.Get<ModelDB>(dropModel);
                    if (db != null)
                    {
                        assetName = db.model;
                        isSpine = db.isSpine;
                    }
                }
                
                if(String.IsNullOrEmpty(assetName))
                {
                    assetName = "scene/dropitem_role_cike_eq00_model";
                }
            }
            else
            {
                body.SetForward(0);
                // assetType 2 tells OnAssetLoad to apply textures to the prefab's Item and quality
                // children.
                assetType = 2;
                //资源
                assetName = "DropItem/DropItem";
            }

            if (!string.IsNullOrEmpty(assetName))
            {
                body.Load("Model/Prefab/" + assetName, string.Empty, OnAssetLoad, isSpine);
            }

            return true;
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // 取消飘落动效
            if (dropping)
            {
                // The flag is cleared and the tween is killed without completing, so
                // OnTweenComplete does not run for a released item.
                dropping = false;
                if (Unit != null && Unit.Body.Trans)
                {
                    Unit.Body.Trans.DOKill(false);
                }
            }

            if (triggerEvent)
            {
                // The flag is cleared before raising the event, so the removed event fires only
                // once.
                triggerEvent = false;
                Singleton<EventModule>.Ins.TriggerEvent(Events.DropItem_Removed, null, Guid);
            }

            // A serial above zero marks a texture load to release; -1 marks it as done.
            if (spriteSer > 0)
            {
                Singleton<AssetModule>.Ins.Release(spriteSer);
                spriteSer = -1;
            }
            if (quiltySer > 0)
            {
                Singleton<AssetModule>.Ins.Release(quiltySer);
                quiltySer = -1;
            }
            
            ownerId = 0;
            teamId = count = 0;
            pickTime = 0;
            start = Vector3.zero;
            dropCompleteTime = 0;
            quality = -1;
            dropModel = 0;
            assetType = 0;
            sprite = string.Empty;
            qualityImage = string.Empty;
            autoPickEnabled = true;
            triggerTimeOverEvent = false;

            base.Release();
        }

        /// <summary>
        /// 资源加载完成
        /// </summary>
        private void OnAssetLoad()
        {
            // If the body has no transform after loading, the item is shown at once, without
            // textures or an arc.
            if(!Unit.Body.Trans)
            {
                Show();
                return;
            }

            if (assetType == 2)
            {
                if (!string.IsNullOrEmpty(sprite))
                {
                    spriteSer = Singleton<AssetModule>.Ins.LoadAsync<Sprite>(sprite, (ser, sp) =>
                     {
                         if (sp != null)
                         {
                             // The Item child is looked up when the sprite arrives, so a body that
                             // has lost its transform by then is skipped.
                             Transform trans = Unit.Body.Trans?.Find("Item");
                             if (trans)
                             {
                                 trans.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", sp.texture);
                             }
                         }
                     });
                }

                Transform tran = Unit.Body.Trans?.Find("quality");
                // The quality child is hidden when there is no quality image path.
                GameObjectUtil.SetActive(tran, !string.IsNullOrEmpty(qualityImage));
                if (!string.IsNullOrEmpty(qualityImage))
                {
                    quiltySer = Singleton<AssetModule>.Ins.LoadAsync<Sprite>(qualityImage, (ser, sp) =>
                     {
                         if (sp != null && tran)
                         {
                             tran.GetComponent<MeshRenderer>().material.SetTexture("_MainTex", sp.texture);
                         }
                     });
                }
            }

            //直接播放动画
            if (start != Vector3.zero&& PlayDroppingTween && !Actived)
            {
                DoDroping();
            }

        }

        /// <summary>
        /// 品质相关动效
        /// </summary>
        private void ValidateQuilityAni()
        {
            if (ShowQuilityAni)
            {
                (Unit.Body as DropItemBody).SetQuility(quality);
            }
        }

        /// <summary>
        /// 飘落
        /// </summary>
        private void DoDroping()
        {
            dropping = true;
            SetActive(true, true);
            float distance = (start - end).magnitude;

            // Duration is distance/4 clamped to 0.5–1 s, and arc height is distance×1.3 clamped to
            // 3–4. A distance of 3 gives 0.75 s and a 3.9 rise; a distance of 1 gives 0.5 s and a
            // rise of 3.
            float time = Mathf.Clamp(distance / 4f, 0.5f, 1);
            // 产生一个中间点，让他实际抛物线弧度形状
            Vector3 median = (start + end) / 2;
            // 目标距离越近，高度越小，以防严重形变
            // 目标距离越远，高度越大
            median.y += Mathf.Clamp(distance * 1.3f, 3f, 4);

            // The quadratic curve through the raised midpoint is sampled into a point list, with
            // 20 points requested, for the path tween.
            Vector3[] collectBeizerList = BezierUtil.GetBeizerList(start, median, end, 20);

            var body = Unit.Body;
            // The body rested at end after CreateUnit, so it is snapped back to start before the
            // tween begins.
            body.SetPostion(start, false);

            // PathMode.Ignore keeps the body from turning along the path, and InQuad speeds the
            // fall toward the end.
            body.Trans.DOPath(collectBeizerList, time, PathType.CatmullRom, PathMode.Ignore).SetEase(Ease.InQuad)
                .onComplete = OnTweenComplete;
        }

        private void OnTweenComplete()
        {
            dropCompleteTime = Time.time;
            // dropping is false here only if the drop was cancelled, in which case no event fires;
            // the body is still snapped exactly to end.
            if (dropping)
            {
                if (triggerEvent)
                {
                    Singleton<EventModule>.Ins.TriggerEvent(Events.DropItem_Showed, null, this);
                }
                dropping = false;
            }
            Unit.Body.SetPostion(end, false);
            ValidateQuilityAni();
        }
    }
}
