using UnityEngine;

/// <summary>
/// The Start and Update methods are empty, so this component has no effect yet.
/// </summary>
public class InfiniteBuildingUI : MonoBehaviour
{
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
