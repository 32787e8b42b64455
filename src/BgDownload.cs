using UnityEngine;

/// <summary>
/// Loading indicator over a background that is still downloading; the owner shows it while the
/// load takes long and tells it when the image has arrived.
/// </summary>
public class BgDownload : MonoBehaviour
{
    public void OnLoadSucceed()
    {
        gameObject.SetActive(false);
    }
}
