/*
 * Copies the inspector fog settings into the global render settings each time the component is
 * enabled, so later field edits take effect only on the next enable.
 */
using UnityEngine;

public class FogController : MonoBehaviour
{
    public bool enableFog = true;
    public Color fogColor = Color.gray;
    public FogMode m_fogMode = FogMode.Linear;
    public float fogDensity = 0.02f;
    public float startDistance;
    public float endDistance = 100f;

    private void OnEnable()
    {
        RenderSettings.fog = enableFog; 
        RenderSettings.fogMode = m_fogMode;
        RenderSettings.fogColor = fogColor;
        // Density matters for the exponential modes, while the start and end distances matter for
        // linear mode.
        RenderSettings.fogDensity = fogDensity;
        RenderSettings.fogStartDistance = startDistance;
        RenderSettings.fogEndDistance = endDistance;
    }
}
