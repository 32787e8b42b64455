/*
 * Holds the inspector references of a rod prefab: the IK targets for the hands and body, the bait
 * anchor, the line points read by FishingSkinTool, the line renderer and the CCDIK.
 */
using RootMotion.FinalIK;
using System.Collections.Generic;
using UnityEngine;
public class Rod : MonoBehaviour
{
    public GameObject rod;

    public Transform Bait;

    public Transform TopLine;
    public Transform EndLine;

    public Transform Rod_Joint;
    /// <summary>
    /// Joints drawn between EndLine and TopLine, in list order.
    /// </summary>
    public List<Transform> LineList;
    public Transform LineHole;

    public LineRenderer fishingLineRenderer;

    public CCDIK cCDIK;

    public Transform LeftHandTargets;
    public Transform RightHandTargets;

    public Transform BodyTargets;

}
