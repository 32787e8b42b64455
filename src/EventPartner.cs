/*
 * Unity component whose Start and Update callbacks are both empty.
 */
using UnityEngine;

public class EventPartner : MonoBehaviour
{
    private void Start()
    {
    }

    void Update()
    {
    }
}
