// Stand-in for UnityNative Sharing (a plug-in that opens the phone's share sheet): this machine has no share sheet, so the call is accepted and nothing is shared.
namespace UnityNative.Sharing
{
    public interface IUnityNativeSharing
    {
        void ShareText(string text, bool showShareDialog = true, string dialogTitle = "");
    }

    public class UnityNativeSharing : IUnityNativeSharing
    {
        public static IUnityNativeSharing Create()
        {
            return new UnityNativeSharing();
        }

        public void ShareText(string text, bool showShareDialog = true, string dialogTitle = "")
        {
        }
    }
}
