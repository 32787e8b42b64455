/*
 * Each property reads the matching Singleton<T>.Ins on every access, so the class holds no state
 * of its own. Window and WindowManager return the same manager, and callers may use either name.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// 常用单例的简写：Ins.Event 即 Singleton&lt;EventModule&gt;.Ins，以此类推
    /// </summary>
    public static class Ins
    {
        public static EventModule Event => Singleton<EventModule>.Ins;

        public static Lang Lang => Singleton<Lang>.Ins;

        public static ServerTime ServerTime => Singleton<ServerTime>.Ins;

        public static SocketModule Socket => Singleton<SocketModule>.Ins;

        public static WindowManager Window => Singleton<WindowManager>.Ins;

        public static WindowManager WindowManager => Singleton<WindowManager>.Ins;

        public static Escrower Escrower => Singleton<Escrower>.Ins;
    }
}
