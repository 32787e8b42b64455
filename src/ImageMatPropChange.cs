/*
 * Sets a named float property on the image's material to 1 while the component is enabled and to 0
 * while it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageMatPropChange : MonoBehaviour
{
    [SerializeField]
    private string propName = "_Color";
    private int propID = Shader.PropertyToID("_Color");

    [SerializeField]
    private Image image;
    private Material mat;


    private void Start()
    {
        propID = Shader.PropertyToID(propName);
        // Stays null when no image is assigned, which turns both property writes into no-ops.
        mat = image?.material;
    }

    private void OnEnable()
    {
        mat?.SetFloat(propID, 1);
    }

    private void OnDisable()
    {
        mat?.SetFloat(propID, 0);
    }
}
