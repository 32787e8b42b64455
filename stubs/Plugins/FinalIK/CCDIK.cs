// Stand-in for Final IK (RootMotion's inverse-kinematics plug-in): the CCD chain solver. Animation is plain here: the solver keeps its target and weight and bends nothing.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class CCDIK : MonoBehaviour
    {
        public IKSolverCCD solver = new IKSolverCCD();
    }

    [System.Serializable]
    public class IKSolverCCD
    {
        public Transform target;
        public float IKPositionWeight = 1f;
    }
}
