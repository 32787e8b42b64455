/*
 * Bundles a UIType theme, the ID of the interface to redirect to, and a pack type for a gift face
 * UI.
 */
using cfg;
using GameCore;
using UnityEngine;

public struct FaceGiftUIData
{
    public int PackType;
    /// <summary>
    /// 主题
    /// </summary>
    public UIType faceUI;

    /// <summary>
    /// 跳转界面
    /// </summary>
    public int redirectID;

    public FaceGiftUIData(UIType faceUI, int redirectID, int PackType)
    {
        this.faceUI = faceUI;
        this.redirectID = redirectID;
        this.PackType = PackType;
    }
}
