/*
 * Carries the UIType theme for a custom face UI.
 */
using cfg;
using GameCore;
using UnityEngine;

public struct FaceCustomUIData
{

    /// <summary>
    /// 主题
    /// </summary>
    public UIType faceUI;

    public FaceCustomUIData(UIType faceUI)
    {
        this.faceUI = faceUI;
    }
}
