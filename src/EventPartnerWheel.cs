using System;
using cfg;
using UnityEngine;
using Object = System.Object;

/// <summary>
/// Holds no state or logic. Unity still calls its Start and Update.
/// </summary>
public class EventPartnerWheel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
