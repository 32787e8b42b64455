/*
 * Declares a plain class whose Start and Update methods are both empty.
 */
using UnityEngine;

public class InfiniteBuildingFSM
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
