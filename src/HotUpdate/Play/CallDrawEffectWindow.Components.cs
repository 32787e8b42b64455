/*
 * Holds the references and effect ids for the call draw effect scene. These cover the model's
 * hands, animator and camera; the ball transforms; the back button, skip and guide objects; and
 * the effect point with its loop, state-two, select, point and line effect ids.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace HotUpdate.Play
{
    public class CallModelComponent : FixComponentFixtureBase
    {
        public Transform LHand;
        public int LHandEffectId;
        public int LHandEffectId2;
        public Transform RHand;
        public int RHandEffectId;
        public int RHandEffectId2;
        public Animator Animator;
        public Camera ModelCamera;
        public int CameraEffectId;
    }

    public class CallLuoPanComponent : FixComponentFixtureBase
    {
        public Transform[] BallTransforms;
    }

    public class CallDrawComponent : FixComponentFixtureBase
    {
        public int[] SceneEffectID;
        public HotUpdate.UIExtern.S3Button BackButton;
        public GameObject SkipGO;
        public GameObject PetDrawLine;
        public GameObject GuideDown;
        public GameObject GuideUp;
    }

    public class CallEffectComponent : FixComponentFixtureBase
    {
        public Transform EffectPoint;
        public int[] LoopEffectId;
        public int[] StateTwoEffectId;
        public int[] StateTwoSelectEffectId;
        public int PointOnId;
        public int PointGlowId;
        public int[] LineSelectId;
    }
}
