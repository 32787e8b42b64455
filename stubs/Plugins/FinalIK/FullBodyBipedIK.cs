// Stand-in for Final IK (RootMotion's inverse-kinematics plug-in): full-body biped IK. Animation is plain here: the solver keeps its targets and weights and poses nothing.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class FullBodyBipedIK : MonoBehaviour
    {
        public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
    }

    [System.Serializable]
    public class IKSolverFullBodyBiped
    {
        public FBIKChain leftArmChain = new FBIKChain();
        public FBIKChain rightArmChain = new FBIKChain();
        public IKEffector leftHandEffector = new IKEffector();
        public IKEffector rightHandEffector = new IKEffector();
    }

    [System.Serializable]
    public class FBIKChain
    {
        public IKConstraintBend bendConstraint = new IKConstraintBend();
    }

    [System.Serializable]
    public class IKConstraintBend
    {
        /// <summary>The transform the limb bends towards.</summary>
        public Transform bendGoal;
    }

    [System.Serializable]
    public class IKEffector
    {
        public Transform target;
        public float positionWeight;
        public float rotationWeight;
    }
}
