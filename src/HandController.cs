/*
 * Poses rigged hands with FinalIK: Init finds the shoulder, the elbow hint transforms, the
 * full-body IK and two hand posers. SetHandTargets then points the hand effectors and posers at
 * the rod's targets at full weight. SetActive hides the hands whenever the AB test flag is off.
 */
using asap.core;
using RootMotion.FinalIK;
using UnityEngine;


public class HandController : MonoBehaviour
{
    HandPoser poser_l;
    HandPoser poser_r;

    FullBodyBipedIK _bodyIK;//全身IK

    Transform _leftElbowDireciton;
    Transform _rightElbowDireciton;

    Transform _rightHandTargets;
    Transform _leftHandTargets;

    Transform Shoulder;
    public EHandState EHandState { get; private set; }


    bool _isRightHandFollowTarget=false ;
    bool _isLeftHandFollowTarget = false;

    /// <summary>
    /// Resolved lazily on the first SetActive call and cached.
    /// </summary>
    ABTestService abTestService;

    bool isInit = false;
    
    public void ChangeHandState(EHandState state)
    {
    }

    public void OnStateEnter(EHandState state)
    {
    }

    public void OnStateExit()
    {
    }

    public void SetActive(bool value)
    {
        if (abTestService == null)
        {
            abTestService = GContext.container.Resolve<ABTestService>();
        }
        // With the flag off, the hands stay hidden whatever value is passed.
        if (abTestService.ABShowHand)
            gameObject.SetActive(value);
        else
            gameObject.SetActive(false);
    }

    private void Awake()
    {
        Init();
    }

    /// <summary>
    /// Guarded by isInit because both Awake and SetHandTargets call it, so either order works.
    /// </summary>
    private void Init()
    {
        if (isInit)
            return;
        isInit = true;
        Shoulder = transform.Find("HandComponent/Shoulder");
        _rightElbowDireciton = transform.Find("HandComponent/Elbow/RightElbowDirection");
        _leftElbowDireciton = transform.Find("HandComponent/Elbow/LeftElbowDirection");
        _bodyIK = GetComponentInChildren<FullBodyBipedIK>();
        var poserArr = this.GetComponentsInChildren<HandPoser>();
        // With exactly two posers, the first found is used as the left hand and the second as the
        // right; any other count leaves both null, and SetHandTargets then skips them.
        if(poserArr.Length ==2)
        {
            poser_l = poserArr[0];
            poser_r = poserArr[1];
        }
        else
        {
            Debug.LogWarning("HandPoser not found: " + poserArr.Length);
        }
        // The elbow direction transforms serve as bend goals that steer each arm's bend.
        _bodyIK.solver.rightArmChain.bendConstraint.bendGoal = _rightElbowDireciton;
        _bodyIK.solver.leftArmChain.bendConstraint.bendGoal = _leftElbowDireciton;
    }

    private void OnEnable()
    {
        // Each enable resets the shoulder to its rest rotation.
        SetShoulderRota(Vector3.zero);
    }

    public void SetHandTargets(Transform rightHand, Transform LeftHand, Transform body)
    {
        Init();
        _leftHandTargets = LeftHand;
        _rightHandTargets = rightHand;
        _bodyIK.solver.leftHandEffector.target = _leftHandTargets;
        _bodyIK.solver.rightHandEffector.target = _rightHandTargets;
        if (poser_l != null)
            poser_l.poseRoot = _leftHandTargets;
        if (poser_r != null)
            poser_r.poseRoot = _rightHandTargets;
        // A weight of 1 makes both hands fully follow the target position and rotation.
        SetAllHandIkTarget(1); 
    }

    void SetAllHandIkTarget(float weight)
    {
        SetHandIKWeight(_bodyIK.solver.leftHandEffector, weight);
        SetHandIKWeight(_bodyIK.solver.rightHandEffector, weight);
    }

    void SetHandIKWeight(IKEffector effector,float weight)
    {
        effector.positionWeight = weight;
        effector.rotationWeight = weight;
    }

    /// <summary>
    /// The vector is Euler angles in degrees applied as the shoulder's local rotation.
    /// </summary>
    public void SetShoulderRota(Vector3 vector)
    {
        var rota = Quaternion.Euler(vector);
        Shoulder.localRotation = rota;
    }
}
