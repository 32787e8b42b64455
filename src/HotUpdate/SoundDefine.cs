/*
 * UI sound names, which AudioInstance.Load prefixes with Audio/Sound/.
 */
namespace HotUpdate
{
    public static class SoundDefine
    {
        public static string OpenUI = "openWindow.mp3";
        public static string CloseUI = "closeWindow.mp3";
    }
}
