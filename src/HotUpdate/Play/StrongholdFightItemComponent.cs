/*
 * Resolves and caches the Attack and Guard images, each with its nested head image, along with a
 * Timer text and a Vs GameObject. All of them are found by path under mTransform when the object
 * is constructed.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class StrongholdFightItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image attack;
        [HideInInspector]
        public Image attackHead;
        [HideInInspector]
        public Image guard;
        [HideInInspector]
        public Image guardHead;
        [HideInInspector]
        public Text timer;
        [HideInInspector]
        public GameObject vs;
        public StrongholdFightItemComponent(Transform transform) : base(transform)
        {
            attack = mTransform.Find("Attack").GetComponent<Image>();
            attackHead = mTransform.Find("Attack/AttackHead").GetComponent<Image>();
            guard = mTransform.Find("Guard").GetComponent<Image>();
            guardHead = mTransform.Find("Guard/GuardHead").GetComponent<Image>();
            timer = mTransform.Find("Timer").GetComponent<Text>();
            // Vs is stored as a GameObject, not a component, so callers can toggle it as a whole.
            vs = mTransform.Find("Vs").gameObject;
        }
    }
}
