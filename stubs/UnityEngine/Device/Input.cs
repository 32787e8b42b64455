// Stand-in for Unity: Input and Touch (the device's one finger, Touchscreen below; no keys down).
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum DeviceOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        FaceUp = 5,
        FaceDown = 6
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition => Touchscreen.Touching ? (Vector3)Touchscreen.Position : Vector3.zero;
        public static int touchCount => Touchscreen.Touching ? 1 : 0;
        public static Touch[] touches => Touchscreen.Touching ? new[] { GetTouch(0) } : new Touch[0];
        public static bool multiTouchEnabled { get; set; } = true;
        public static string inputString => "";
        public static DeviceOrientation deviceOrientation => DeviceOrientation.Portrait;
        public static bool anyKey => false;
        public static bool anyKeyDown => false;

        public static Touch GetTouch(int index)
        {
            if (index != 0 || !Touchscreen.Touching)
                throw new UnityException("Index out of bounds.");
            var phase = Time.frameCount == Touchscreen.PressFrame ? TouchPhase.Began : Touchscreen.Held ? TouchPhase.Stationary : TouchPhase.Ended;
            return new Touch { position = Touchscreen.Position, rawPosition = Touchscreen.Position, phase = phase, deltaTime = Time.deltaTime };
        }

        // The first button is the finger, as on a phone.
        public static bool GetMouseButton(int button) => button == 0 && Touchscreen.Held && Time.frameCount >= Touchscreen.PressFrame;
        public static bool GetMouseButtonDown(int button) => button == 0 && Touchscreen.Held && Time.frameCount == Touchscreen.PressFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && !Touchscreen.Held && Time.frameCount == Touchscreen.ReleaseFrame;
        public static float GetAxis(string axisName) => 0f;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetKeyUp(KeyCode key) => false;
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>
    /// The device's one finger, which a caller (a test, a driver) presses on a UI object at a screen
    /// position, holds and releases; the press and the release count from the next frame. Input
    /// reads it, the event system's raycast at its position hits the object it was pressed on
    /// (nothing is laid out or drawn here to find that object), and the event system tells that
    /// object of the press and the release, as its input module does.
    /// </summary>
    public static class Touchscreen
    {
        public static GameObject Target { get; private set; }
        public static Vector2 Position { get; private set; }
        public static bool Held { get; private set; }
        internal static int PressFrame { get; private set; } = -1;
        internal static int ReleaseFrame { get; private set; } = -1;

        /// <summary>Down while held, and in the frame it is released.</summary>
        internal static bool Touching => (Held && Time.frameCount >= PressFrame) || (!Held && Time.frameCount == ReleaseFrame);

        /// <summary>Presses the finger on target; the event system tells it (OnPointerDown) in the next frame.</summary>
        public static void Press(GameObject target, Vector2 position)
        {
            Target = target;
            Position = position;
            Held = true;
            PressFrame = Time.frameCount + 1;
            Tell(EventSystems.ExecuteEvents.pointerDownHandler);
        }

        /// <summary>Lifts the finger; the pressed object gets OnPointerUp and OnPointerClick in the next frame.</summary>
        public static void Release()
        {
            Held = false;
            ReleaseFrame = Time.frameCount + 1;
            Tell(EventSystems.ExecuteEvents.pointerUpHandler);
            Tell(EventSystems.ExecuteEvents.pointerClickHandler);
        }

        private static void Tell<T>(EventSystems.ExecuteEvents.EventFunction<T> handler) where T : EventSystems.IEventSystemHandler
        {
            var target = Target;
            EngineLoop.NextFrame(() =>
            {
                if (target != null && EventSystems.EventSystem.current is EventSystems.EventSystem events)
                    EventSystems.ExecuteEvents.ExecuteHierarchy(target, new EventSystems.PointerEventData(events) { position = Position, pressPosition = Position }, handler);
            });
        }
    }
}
