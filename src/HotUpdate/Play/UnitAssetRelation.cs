/*
 * Tracks which asset paths each scene or UI unit depends on, so assets can be tagged for immediate
 * release once nothing refers to them. Scene units are recorded forward (unit to paths) and in
 * reverse (path to unit ids) through AddSceneUnitVersa; UI units keep only a forward list.
 * RemoveSceneUnit tags a path when its last scene unit goes and no UI unit lists it. RemoveUIUnit
 * skips ids still registered as scene units and tags only paths missing from the reverse map.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate;
using HotUpdate.Asset;

namespace HotUpdate.Play
{
    /// <summary>
    /// 单位，和资源的关联关系，用于单位资源的释放（卸载）
    /// </summary>
    public static class UnitAssetRelation
    {
        // 场景单位列表  key单位ID value资源
        private static readonly Dictionary<int, List<string>> sceneUnitMaps = new Dictionary<int, List<string>>();
        // 场景单位资源反向列表，用于资源释放（卸载）的判断  key 资源 value单位ID列表
        private static readonly Dictionary<string, List<int>> sceneUnitVersaMaps = new Dictionary<string, List<int>>();

        //UI 资源用的少，暂时设计如下，用的多改成和场景的一样
        // key单位ID value资源
        private static readonly Dictionary<int, List<string>> uiUnitMaps = new Dictionary<int, List<string>>();

        /// <summary>
        /// Builds the path list once per id, so a later call for the same id does nothing. The id
        /// selects an ActorDB or MonsterTemplateDB row, whose asset field is the model id.
        /// </summary>
        public static void AddSceneUnit(int id, UnitAssetType unitAssetType)
        {
            //先检查是否已经添加
            if (!sceneUnitMaps.TryGetValue(id, out var assetList)) {

                sceneUnitMaps.Add(id, assetList = new List<string>());

                int modelId = 0;
                switch (unitAssetType) {
                    case UnitAssetType.Acotr:
                        modelId = DB.Get<ActorDB>(id).asset;
                        break;
                    case UnitAssetType.Monster:
                        modelId = DB.Get<MonsterTemplateDB>(id).asset;
                        break;
                }

                string assetPath;

                ModelDB model = DB.Get<ModelDB>(modelId);
                // Spine models need only the _ui prefab; other models need the prefab plus the
                // baseController controller. For model "a" with baseController "b":
                // Model/Prefab/a.prefab and Model/Controller/b.controller.
                if (model.isSpine) {
                    assetPath = $"Model/Prefab/{model.model}_ui.prefab";
                    assetList.Add(assetPath);
                    AddSceneUnitVersa(assetPath, id);
                } else {
                    assetPath = $"Model/Prefab/{model.model}.prefab";
                    assetList.Add(assetPath);
                    AddSceneUnitVersa(assetPath, id);

                    assetPath = $"Model/Controller/{model.baseController}.controller";
                    assetList.Add(assetPath);
                    AddSceneUnitVersa(assetPath, id);
                }

                // Effect rows are optional. A name found in both effects and effects1 is added
                // twice to the forward list, and AddSceneUnitVersa logs an error the second time.
                ModelEffectDB effectDB = DB.Get<ModelEffectDB>(modelId);
                if (effectDB != null) {
                    foreach (var e in effectDB.effects) {
                        assetPath = $"Effect/Prefab/{e.effect}.prefab";
                        assetList.Add(assetPath);
                        AddSceneUnitVersa(assetPath, id);
                    }

                    foreach (var e in effectDB.effects1) {
                        assetPath = $"Effect/Prefab/{e.effect}.prefab";
                        assetList.Add(assetPath);
                        AddSceneUnitVersa(assetPath, id);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the id from every reverse list it is in; a path whose list becomes empty is
        /// tagged unless a UI unit lists it, and its reverse entry is then dropped.
        /// </summary>
        public static void RemoveSceneUnit(int id)
        {
            if (sceneUnitMaps.TryGetValue(id, out var assetList)) {

                foreach (var asset in assetList) {
                    if (sceneUnitVersaMaps.TryGetValue(asset, out var idList)) {

                        idList.Remove(id);
                        // 没人使用该资源，最后记录的单位被释放了，释放该资源
                        if (idList.Count == 0) {
                            if (!IsUsedByUIUnit(asset)) {
                                AssetReleaseRule.AddTag(asset, AssetReleaseTag.ImmedRelease);
                            }
                            // 关联都不在了
                            sceneUnitVersaMaps.Remove(asset);
                        }
                    }
                }

                sceneUnitMaps.Remove(id);
            }
        }

        /// <summary>
        /// Keeps each id at most once per path and logs duplicates, so one RemoveSceneUnit call
        /// clears the unit from that path.
        /// </summary>
        private static void AddSceneUnitVersa(string assetPath, int id)
        {
            if (sceneUnitVersaMaps.TryGetValue(assetPath, out var versa)) {
                if (!versa.Contains(id)) {
                    versa.Add(id);
                } else {
                    LogUtil.LogError($"已添加该资源的关联：资源路径={assetPath}，id={id}");
                }
            } else {
                sceneUnitVersaMaps.Add(assetPath, versa = new List<int>());
                versa.Add(id);
            }
        }

        /// <summary>
        /// Builds the same paths as AddSceneUnit but leaves the reverse map untouched, so UI units
        /// never appear in sceneUnitVersaMaps.
        /// </summary>
        public static void AddUIUnit(int id, UnitAssetType unitAssetType)
        {
            //先检查是否已经添加
            if (!uiUnitMaps.TryGetValue(id, out var assetList)) {

                uiUnitMaps.Add(id, assetList = new List<string>());

                int modelId = 0;
                switch (unitAssetType) {
                    case UnitAssetType.Acotr:
                        modelId = DB.Get<ActorDB>(id).asset;
                        break;
                    case UnitAssetType.Monster:
                        modelId = DB.Get<MonsterTemplateDB>(id).asset;
                        break;
                }

                ModelDB model = DB.Get<ModelDB>(modelId);
                if (model.isSpine) {
                    assetList.Add($"Model/Prefab/{model.model}_ui.prefab");
                } else {
                    assetList.Add($"Model/Prefab/{model.model}.prefab");
                    assetList.Add($"Model/Controller/{model.baseController}.controller");
                }

                ModelEffectDB effectDB = DB.Get<ModelEffectDB>(modelId);
                if (effectDB != null) {
                    foreach (var e in effectDB.effects) {
                        assetList.Add($"Effect/Prefab/{e.effect}.prefab");
                    }

                    foreach (var e in effectDB.effects1) {
                        assetList.Add($"Effect/Prefab/{e.effect}.prefab");
                    }
                }
            }
        }

        private static bool IsUsedByUIUnit(string asset)
        {
            foreach (var list in uiUnitMaps.Values) {
                if (list.Contains(asset)) {
                    return true;
                }
            }
            return false;
        }

        public static void RemoveUIUnit(int id)
        {
            // While the id is still a scene unit, nothing happens here, not even removal of its UI
            // entry.
            if (uiUnitMaps.TryGetValue(id, out var assetList) && !sceneUnitMaps.TryGetValue(id, out _)) {

                foreach (var asset in assetList) {
                    // A path still in the reverse map belongs to a live scene unit and is left for
                    // RemoveSceneUnit to release.
                    if (!sceneUnitVersaMaps.ContainsKey(asset)) {
                        AssetReleaseRule.AddTag(asset, AssetReleaseTag.ImmedRelease);
                    }
                }

                uiUnitMaps.Remove(id);
            }
        }
    }
}
