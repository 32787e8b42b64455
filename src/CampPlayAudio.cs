/*
 * A MonoBehaviour declaring a private AudioSource and a float time.
 */
using UnityEngine;
public class CampPlayAudio : MonoBehaviour
{
    private AudioSource audioSource;
    private float audioTime;
}
