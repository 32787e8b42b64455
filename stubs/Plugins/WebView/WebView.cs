// Stand-in for the native web-view plug-in's component (a phone browser view laid over the game within margins): this machine has no native view, so it keeps the page and margins it was opened with and whether it is open, and shows nothing.
using UnityEngine;

public class WebView : MonoBehaviour
{
    public string Url { get; private set; }
    public int Left { get; private set; }
    public int Top { get; private set; }
    public int Right { get; private set; }
    public int Bottom { get; private set; }
    public bool IsOpen { get; private set; }

    public void OnOpen(string url, int left, int top, int right, int bottom)
    {
        Url = url;
        Left = left;
        Top = top;
        Right = right;
        Bottom = bottom;
        IsOpen = true;
    }

    public void OnClose()
    {
        IsOpen = false;
    }
}
