/// Hide Shader类型
/// </summary>
namespace HotUpdate
{
    /// <summary>
    /// Shader kinds by name; underlying values count up from zero in order.
    /// </summary>
    public enum HideShaderType
    {
        ReplaceShadow,
        OnlyShadow,
        GlobalFog,
        FxAA,
        Bloom,
        KinoBloom,
        SeparableBlur,
        Dof,
        PostEffectFinal,
        ModelDiffuse,
    }
}
