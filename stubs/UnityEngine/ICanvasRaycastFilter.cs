// Stand-in for Unity: ICanvasRaycastFilter, a component that decides whether a UI raycast hit at a screen point counts.
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
