// Stand-in for Unity: URP's full-screen pass renderer feature, which URP declares in the global namespace (its callers name it without a using): keeps its material.
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class FullScreenPassRendererFeature : ScriptableRendererFeature
{
    public Material passMaterial;
}
