/*
 * Switches scene ambient lighting to one flat colour taken from the inspector whenever the
 * component is enabled.
 */
using UnityEngine;

public class EnvironmentLightingController : MonoBehaviour
{
    public Color ambientColor = Color.gray;

    private void OnEnable()
    {
        SetAmbientColor();
    }

    public void SetAmbientColor()
    {
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
        RenderSettings.ambientLight = ambientColor;
    }
}
