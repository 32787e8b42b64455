// Stand-in for Unity: RectTransformUtility, mapping screen points to and from rect transforms (an overlay canvas's world space is the screen's pixels).
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            var ray = cam != null ? cam.ScreenPointToRay(screenPoint) : new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward);
            var plane = new Plane(rect.rotation * Vector3.back, rect.position);
            float enter;
            float vdot = Vector3.Dot(ray.direction, plane.normal);
            if (System.Math.Abs(vdot) < 1e-6f)
            {
                worldPoint = Vector3.zero;
                return false;
            }
            // Unity goes through Plane.Raycast and answers false when the plane lies behind the
            // ray's start (distance not above zero); here a negative distance is kept and true is
            // returned.
            enter = (-Vector3.Dot(ray.origin, plane.normal) - plane.distance) / vdot;
            worldPoint = ray.GetPoint(enter);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out var world))
                return false;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => RectangleContainsScreenPoint(rect, screenPoint, null);

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam) =>
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var local) && rect.rect.Contains(local);

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) =>
            cam != null ? (Vector2)cam.WorldToScreenPoint(worldPoint) : new Vector2(worldPoint.x, worldPoint.y);
    }
}
