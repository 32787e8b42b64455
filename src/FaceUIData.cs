/*
 * Pairs a cfg.FaceUI theme entry with the ID of the interface to redirect to.
 */
using cfg;
using GameCore;
using UnityEngine;

public struct FaceUIData
{
    /// <summary>
    /// 主题
    /// </summary>
    public cfg.FaceUI faceUI;

    /// <summary>
    /// 跳转界面
    /// </summary>
    public int redirectID;

    public FaceUIData(cfg.FaceUI faceUI, int redirectID)
    {
        this.faceUI = faceUI;
        this.redirectID = redirectID;
    }
}
