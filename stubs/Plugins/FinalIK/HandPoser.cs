// Stand-in for Final IK (RootMotion's inverse-kinematics plug-in): the hand poser. Animation is plain here: it keeps the pose root and poses nothing.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class HandPoser : MonoBehaviour
    {
        public Transform poseRoot;
    }
}
