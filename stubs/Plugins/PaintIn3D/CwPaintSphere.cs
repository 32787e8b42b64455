// Stand-in for Paint in 3D (Carlos Wilkes' texture-painting plug-in), PaintIn3D: the sphere brush and the paintable mesh texture. Rendering is plain here: they keep their settings and paint nothing.
using PaintCore;
using UnityEngine;

namespace PaintIn3D
{
    public class CwPaintSphere : MonoBehaviour
    {
        public CwBlendMode BlendMode = CwBlendMode.AdditiveSoft(Vector4.one);
    }

    public class CwPaintableMeshTexture : CwPaintableTexture
    {
    }
}
