/*
 * Shows the egg prefab for one aquarium slot: LoadEgg records the slot, looks up its egg config
 * and instantiates that prefab as a child at the local origin, while RemoveEgg or destruction
 * releases the instance.
 */
using DG.Tweening;
using asap.core;
using game;
using System;
using UnityEngine;
using cfg;

/// <summary>
/// 认为鱼是蛋的一种类型，然后在这里统一管理
/// </summary>
public class FishEgg : AquariumFishBase
{
    private GameObject goPrefab;
    private cfg.AquariumEgg egg;
    /// <summary>
    /// Only slotData is updated once an egg is loaded; the prefab is reloaded only after RemoveEgg
    /// clears egg. Being async void, the caller cannot await it.
    /// </summary>
    public async void LoadEgg(AquariumSlotData slotData)
    {
        this.slotData = slotData;
        if (egg != null)
        {
            return;
        }
        var tables = asap.core.GContext.container.Resolve<Tables>();
        egg = tables.TbAquariumEgg.GetOrDefault(slotData.eggId);
        GameObject prefab = await UnityEngine.AddressableAssets.Addressables.InstantiateAsync(egg.Prefab, transform,false, true).Task;
        this.goPrefab = prefab;
        if (egg == null)
        {
            UnityEngine.AddressableAssets.Addressables.ReleaseInstance(goPrefab);
            goPrefab = null;
        }
        else
        {
            if (goPrefab != null)
            {
                goPrefab.transform.localPosition = Vector3.zero;
            }
        }
    }
    public void RemoveEgg()
    {
        // Clearing egg lets the next LoadEgg load a prefab again.
        egg = null;
        if (goPrefab != null)
        {
            UnityEngine.AddressableAssets.Addressables.ReleaseInstance(goPrefab);
            goPrefab = null;
        }
    }
    private void OnDestroy()
    {
        RemoveEgg();
    }
}
