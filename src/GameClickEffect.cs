/*
 * On each left mouse press, moves the UI particle effect to the cursor and restarts it, so every
 * click replays it.
 */
using Coffee.UIExtensions;
using UnityEngine;
using UnityEngine.UI;

public class GameClickEffect : MonoBehaviour
{
    [SerializeField]
    private UIParticle uiParticle;

    void Update()
    {
        if (uiParticle != null && Input.GetMouseButtonDown(0))
        {
            uiParticle.rectTransform.position = Input.mousePosition;
            uiParticle.Stop();
            uiParticle.Play();
        }
    }
}
