/*
 * Gives a dropped item's body a quality effect. A quality number is stored, mapped to an effect
 * table row, and that row's prefab is loaded asynchronously and placed under the body. SetQuility
 * can run before the model exists: InitObject then applies the stored quality once the model is
 * built. The load handle is kept so ReleaseObject can return the effect asset, and Release resets
 * the quality to -1 so a reused body starts without one.
 */
using HotUpdate.Asset;
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    public class DropItemBody : UnitBody
    {
        /// <summary>
        /// -1 means no quality is set; Release returns to this value.
        /// </summary>
        int quility = -1;

        /// <summary>
        /// Handle from AssetModule.LoadAsync for the effect prefab; -1 when nothing is held.
        /// ReleaseObject releases it.
        /// </summary>
        int quilitySer = -1;

        protected override Transform Parent => Container.ItemRoot;

        /// <summary>
        /// 设置品质
        /// </summary>
        public void SetQuility(int value)
        {
            // Setting the same value again does nothing, so an unchanged quality never triggers a
            // second effect load.
            if (value != quility)
            {
                quility = value;
                // Without a transform there is nothing to parent the effect to yet; InitObject
                // picks up the stored value later.
                if (transform)
                {
                    ValidateQuility();
                }
            }
        }

        public override bool Release()
        {
            if (base.Release())
            {
                quility = -1;
                return true;
            }
            return false;
        }

        protected override void ReleaseObject()
        {
            base.ReleaseObject();

            if (quilitySer != -1)
            {
                Singleton<AssetModule>.Ins.Release(quilitySer);
                quilitySer = -1;
            }
        }

        protected override void InitObject(GameObject asset)
        {
            base.InitObject(asset);

            // True only when SetQuility ran before the model finished loading.
            if (quility > -1)
            {
                ValidateQuility();
            }
        }

        private void ValidateQuility()
        {
            int effectID = GetQuilityEffect(quility);
            // Qualities outside 0 to 7 map to 0, so no effect is loaded.
            if (effectID <= 0)
            {
                return;
            }

            var db = DB.Get<EffectDB>(effectID);
            if (db != null && !string.IsNullOrEmpty(db.asset))
            {
                // For example, asset "abc" becomes "Effect/Prefab/abc.prefab"; a name that already
                // ends in .prefab is not suffixed twice.
                string path = "Effect/Prefab/" + db.asset;
                if (!path.EndsWith(".prefab"))
                {
                    path += ".prefab";
                }

                quilitySer = Singleton<AssetModule>.Ins.LoadAsync<UnityEngine.GameObject>(path,
                (int sid, GameObject asset) =>
                {
                    if (asset)
                    {
                        var go = UnityEngine.Object.Instantiate(asset);
                        // Zero local position puts the effect at the item's origin, and the layer
                        // is copied from the body.
                        go.transform.SetParent(transform);
                        go.transform.localPosition = Vector3.zero;
                        // The scale comes from the effect row, so a scale of 2 doubles the prefab
                        // uniformly.
                        go.transform.localScale = Vector3.one * db.scale;
                        go.transform.SetLayer(Layer);
                    }
                });
            }
        }

        /// <summary>
        /// Maps qualities 0 to 7 to effect table IDs; any other value returns 0.
        /// </summary>
        private static int GetQuilityEffect(int quility)
        {
            int result = 0;
            switch (quility)
            {
                case 0: result = 1109; break; // 白
                case 1: result = 1000107; break; // 绿
                case 2: result = 1000108; break; // 蓝
                case 3: result = 1000109; break; // 紫
                case 4: result = 1000110; break; // 金
                case 5: result = 1000111; break; // 橙
                case 6: result = 1000636; break; // 红
                case 7: result = 1000637; break; // 虹
            }
            return result;
        }
    }
}
