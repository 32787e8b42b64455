/*
 * Maps slot indices to FishEgg components placed in the scene, so eggs must have one entry per
 * slot index used.
 */
using UnityEngine;

public class FishEggManager : MonoBehaviour
{
    public FishEgg[] eggs;
    public void AddEgg(AquariumSlotData slotData)
    {
        eggs[slotData.index].LoadEgg(slotData);
    }

    public void RemoveEgg(int index)
    {
        eggs[index].RemoveEgg();
    }

    public FishEgg GetEgg(int index)
    {
        // Returns null past the end of the array, whereas AddEgg and RemoveEgg index the array
        // directly.
        if(eggs.Length>index)
        {
            return eggs[index];
        }
        return null;
    }
}
