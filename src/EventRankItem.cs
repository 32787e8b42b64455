using UnityEngine;

/// <summary>
/// Has no behaviour yet; only empty Unity callbacks.
/// </summary>
public class EventRankItem : MonoBehaviour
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
