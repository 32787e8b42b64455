/*
 * Holds the arrow's crossbow, animator and fishing-line anchor points.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrossbowArrow : MonoBehaviour
{
    public GameObject crossbow;
    public Animator animator;
    //箭头锚点
    public Transform TopLine;
    //箭末端锚点
    public Transform EndLine;
    public List<Transform> LineList;
}
