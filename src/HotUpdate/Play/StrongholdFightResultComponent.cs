/*
 * Caches the parts of a panel whose elements all sit under a single Container node. These are a
 * defeat image and text, plus attack and guard images, each with its own head image and name text.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class StrongholdFightResultComponent : ComponentBase
    {
        [HideInInspector]
        public Image defeat;
        [HideInInspector]
        public Image attack;
        [HideInInspector]
        public Image attackHead;
        [HideInInspector]
        public Image guard;
        [HideInInspector]
        public Image guardHead;
        [HideInInspector]
        public Text defeatTxt;
        [HideInInspector]
        public Text attackName;
        [HideInInspector]
        public Text guradName;
        [HideInInspector]
        public GameObject container;
        /// <summary>
        /// Every path starts with Container/, so renaming or moving that node breaks each lookup.
        /// The guradName field is looked up at the path spelled GuradName.
        /// </summary>
        public StrongholdFightResultComponent(Transform transform) : base(transform)
        {
            defeat = mTransform.Find("Container/Defeat").GetComponent<Image>();
            attack = mTransform.Find("Container/Attack").GetComponent<Image>();
            attackHead = mTransform.Find("Container/Attack/AttackHead").GetComponent<Image>();
            guard = mTransform.Find("Container/Guard").GetComponent<Image>();
            guardHead = mTransform.Find("Container/Guard/GuardHead").GetComponent<Image>();
            defeatTxt = mTransform.Find("Container/DefeatTxt").GetComponent<Text>();
            attackName = mTransform.Find("Container/Attack/AttackName").GetComponent<Text>();
            guradName = mTransform.Find("Container/Guard/GuradName").GetComponent<Text>();
            // Container itself is kept as a GameObject, so the whole panel can be activated or
            // deactivated in one call.
            container = mTransform.Find("Container").gameObject;
        }
    }
}
