/*
 * Fills the serialized EnergyShopSlot array, one slot per resource-store row with ItemID 1001, in
 * table order. If there are more rows than slots, it logs an error and stops.
 */
using cfg;
using UnityEngine;
using System.Linq;
using asap.core;
using GameCore;

public class EnergyShopPanel : MonoBehaviour
{
    [SerializeField] private EnergyShopSlot[] _diamondShopSlots;
    
    private void Awake()
    {
        Tables tables = GContext.container.Resolve<Tables>();
        ResourceStore[] shopTokens = tables.TbResourceStore.DataList.Where(x => x.ItemID == 1001).ToArray();
        for (int i = 0; i < shopTokens.Length; i++)
        {
            if (i == _diamondShopSlots.Length)
            {
                Debug.LogError("[EnergyShopPanel::Awake]Energy Shop Slot Not Enough");
                return;
            }
            _diamondShopSlots[i].SetData(shopTokens[i]);
        }
    }
}
