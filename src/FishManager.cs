/*
 * Spawns and tracks schools of fish inside a box-shaped tank centred on this object. AddFish looks
 * up the fish's config tables and clones the prefab around one random point for the whole group.
 * It initialises each FishMovement with this manager and a per-slot z offset, then loads the real
 * models in the background. Groups are stored by id so they can be removed, rescaled or looked up
 * later. allFish holds every fish from every group so each FishMovement can search its neighbours,
 * and the tuning fields below are read by those fish on every physics step.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using asap.core;
using cfg;

public class FishManager : MonoBehaviour
{
    [SerializeField]private GameObject fishPrefab;
    /// <summary>
    /// Zero until Start copies this object's position; fish read it through tankCenter.
    /// </summary>
    private Vector3 _tankCenter = Vector3.zero;
    public Vector3 tankCenter => _tankCenter;
    public Vector3 tankSize;


    [Header("Fish Parameters")]
    public float avoidRadius;
    public float alignRadius;
    public float obstacleDetectionRadius;
    public float avoidance;
    public float alignment;
    public float cohesion;
    public float trigger;
    public float obstacle;
    public float areaConstrain;
    public float maxVel;
    public float minVel;
    public float angularAcc;
    public float magnitudeAcc;
    public float dvLerp;
    public float zMoveRatio = 0.4f;
    
    /// <summary>
    /// Fish of each group in spawn order, so index i here matches FishMovement.index and the mutant
    /// rule (i &lt; mutants).
    /// </summary>
    private Dictionary<int, List<FishMovement>> _fishGroups = new Dictionary<int, List<FishMovement>>();
    /// <summary>
    /// Flat list across all groups, scanned in full by every fish in FishMovement.FixedUpdate for
    /// alignment, avoidance and cohesion.
    /// </summary>
    [NonSerialized] public List<FishMovement> allFish = new List<FishMovement>();
    [NonSerialized] public List<GameObject> obstacleGo = new List<GameObject>();
    /// <summary>
    /// Placeholder prefabs keyed by fish quality minus one. FishMovement shows one while the real
    /// model loads, and shows none when this is null or lacks the key.
    /// </summary>
    public Dictionary<int, GameObject> fishUnDownloadAlter;

    /// <summary>
    /// Seconds measured from FishMovement.Init; a model that finishes loading later than this is
    /// released instead of shown.
    /// </summary>
    public float MaxLoadTime { get; set; } = 50f;

    private Vector3 HalfSize => tankSize / 2f;

    private void Start() {
        _tankCenter = transform.position;
        // The template stays inactive; each clone is activated explicitly in AddFish.
        fishPrefab.gameObject.SetActive(false);
    }

    public void AddFish(
        Material mutantMaterial, 
        GameObject fxLeftEye, 
        GameObject fxRightEye, 
        AquariumSlotData slotData, 
        int count,
        int groupId) {
        // A group id that already exists is ignored, so calling again with the same id spawns
        // nothing.
        if (_fishGroups.ContainsKey(groupId))
            return;
        
        var fishesMovement = new List<FishMovement>();
        _fishGroups[groupId] = fishesMovement;
        
        var tbs = GContext.container.Resolve<Tables>(null);
        var item = tbs.TbItem.GetOrDefault(slotData.fishItemID);
        var fishData = tbs.TbFishData.GetOrDefault(item.RedirectID);
        // Each slot gets its own z band. For example, aquariumFishID 3, zMoveRatio 0.4 and
        // tankSize.z 10 give (3-1)*0.4*10 = 8 units along z.
        float startSizeZ = (slotData.aquariumFishID - 1) * zMoveRatio * tankSize.z;
        var randomPosition = GetRandomPositionAndRotation(startSizeZ);
        var randomOrientation = UnityEngine.Random.rotation;
        // Every fish starts within one unit of the same random point and faces the same random
        // direction; steering spreads them out afterwards.
        for (int i = 0; i < count; i++) {
            var fishGo = Instantiate(fishPrefab, 
                randomPosition + UnityEngine.Random.onUnitSphere, 
                randomOrientation, 
                transform);
            fishGo.SetActive(true);
            // FishMovement compares these names to skip itself during the neighbour search, so
            // names must be unique across groups.
            fishGo.name = $"fish{groupId}_{i}";
            var fish = fishGo.GetComponent<FishMovement>();
            fish.index = i;
            fish.groupId = groupId;
            // The first slotData.mutants fish are mutants and are scaled up by the table entry for
            // their quality; quality 1 reads index 0.
            if (i < slotData.mutants) {
                fishGo.transform.localScale = Vector3.one 
                                              * fishData.AquariumMinScale
                                              * tbs.TbFishMutant.AquariumScale[fishData.Quality - 1];
            } else {
                fishGo.transform.localScale = Vector3.one * fishData.AquariumMinScale;
            }
            fish.Init(this, slotData, startSizeZ, fishData);
            fishesMovement.Add(fish);
            allFish.Add(fish);
        }
        // LoadFish is async void and not awaited, so AddFish returns while the models are still
        // loading.
        LoadFish(fishesMovement, mutantMaterial, fxLeftEye, fxRightEye);
    }

    private async void LoadFish(List<FishMovement> fishMovements, 
        Material mutantMaterial, 
        GameObject fxLeftEye,
        GameObject fxRightEye) {
        for (int i = 0; i < fishMovements.Count; i++) {
            // A destroyed or already resolved fish ends the loop, so fish after it in the group
            // are not loaded.
            if (fishMovements[i] == null || fishMovements[i].isResult)
                return;
            // Awaiting each load before starting the next fetches the group's models one at a
            // time.
            await fishMovements[i].LoadFish(mutantMaterial, fxLeftEye, fxRightEye);
        }
    }

    private Vector3 GetRandomPositionAndRotation(float startSizeZ) {
        var half = tankSize / 2f;
        var x = UnityEngine.Random.Range(-half.x, half.x);
        // The halving keeps the start height within the middle half of the tank. For example,
        // tankSize.y 8 gives y in [-2, 2].
        var y = UnityEngine.Random.Range(-half.y, half.y) / 2;
        var z = UnityEngine.Random.Range(-half.z, half.z);
        var position = new Vector3(x, y, z);
        position += tankCenter;
        position.z += startSizeZ;
        return position;
    }

    public void RemoveFish(int groupId) {
        if (!_fishGroups.TryGetValue(groupId, out var fishGroup))
            return;
        
        if (fishGroup.Count > 0) {
            for (int i = 0; i < fishGroup.Count; i++) {
                Destroy(fishGroup[i].gameObject);
                // Entries leave allFish immediately, so other fish stop seeing them in the same
                // frame even though the objects are destroyed later.
                allFish.Remove(fishGroup[i]);
            }
        }
        _fishGroups.Remove(groupId);
    }

    /// <summary>
    /// Same rule as AddFish: fish with index below mutants get scale times aquariumScale, the rest
    /// get scale alone.
    /// </summary>
    public void SetFishScale(int groupId, float scale, int mutants, float aquariumScale) {
        if (!_fishGroups.TryGetValue(groupId, out var fishGroup))
            return;
        
        if (fishGroup.Count > 0) {
            for (int i = 0; i < fishGroup.Count; i++) {
                if (i < mutants) {
                    fishGroup[i].transform.localScale = Vector3.one * scale * aquariumScale;
                } else {
                    fishGroup[i].transform.localScale = Vector3.one * scale;
                }
            }
        }
    }

    public FishMovement GetFish(int groupId) {
        if (!_fishGroups.TryGetValue(groupId, out var fishGroup))
            return null;

        // Returns the group's first fish, or null for an unknown or empty group.
        return fishGroup.Count > 0 ? fishGroup[0] : null;
    }

    public void AllEscape() {
        for (int i = 0; i < allFish.Count; i++) {
            allFish[i].AllEscape();
        }
    }
}
