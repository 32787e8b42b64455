/*
 * Holds references to the crossbow's parts: the body, line anchors, hand grips, crosshair icons,
 * animator and fishing line renderer.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 弓箭
/// </summary>
public class Crossbow : MonoBehaviour
{
    //主体
    public GameObject root;
    //鱼线引导点
    public Transform TopLine;
    //箭末端锚点
    public Transform EndLine;
    public List<Transform> LineList;

    /// <summary>
    /// 弓的左右握手
    /// </summary>
    public Transform LeftHandTargets;
    public Transform RightHandTargets;

    public Transform crosshair_P;
    public GameObject icon_nml;
    public GameObject icon_notarget;

    /// <summary>
    /// 不变的动画
    /// </summary>
    public Animator animator;

    public LineRenderer fishingLineRenderer;


    private void Awake()
    {
        // Each icon is raised 0.005 units on its local y. The null checks let either icon stay
        // unassigned.
        if (this.icon_nml != null)
        {
            this.icon_nml.transform.localPosition = new Vector3(0, 0.005f, 0);
        }
        if (this.icon_notarget != null)
        {
            this.icon_notarget.transform.localPosition = new Vector3(0, 0.005f, 0);
        }
    }
}
