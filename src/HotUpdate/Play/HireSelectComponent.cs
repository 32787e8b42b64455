using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Playables;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class HireSelectComponent: ComponentBase
    {
        [HideInInspector] //Hire/MainArea
        public GameObject mainArea;
        [HideInInspector] //Hire/MainArea/Container/ActorGroup
        public GameObject actorGroup;
        [HideInInspector] //Hire/MainArea/Container/ActorGroup/Viewport/Content
        public GameObject content;
        /// <summary>
        /// Mask sits beside MainArea rather than inside it, so it stays outside the Container panel
        /// that holds CloseBtn.
        /// </summary>
        [HideInInspector] //Hire/Mask
        public HotUpdate.UIExtern.S3Button mask;
        [HideInInspector] //Hire/MainArea/Container/CloseBtn
        public HotUpdate.UIExtern.S3Button closeBtn;
        [HideInInspector] //Hire/MainArea/Container
        public Image container;
        [HideInInspector] //Hire/MainArea/Container/Bg
        public Image bg;
        [HideInInspector] //Hire/MainArea/Container/Bg/Di
        public Image di;
        [HideInInspector] //Hire/MainArea/Container/ActorGroup/Viewport
        public Image viewport;

        /// <summary>
        /// Each Find is relative to mTransform; a missing node makes the chained call throw during
        /// construction, while a node lacking the requested component leaves its field null.
        /// </summary>
        public HireSelectComponent(Transform transform): base(transform)
        {
			mask = mTransform.Find("Mask").GetComponent<S3Button>();
			closeBtn = mTransform.Find("MainArea/Container/CloseBtn").GetComponent<S3Button>();
			container = mTransform.Find("MainArea/Container").GetComponent<Image>();
			bg = mTransform.Find("MainArea/Container/Bg").GetComponent<Image>();
			di = mTransform.Find("MainArea/Container/Bg/Di").GetComponent<Image>();
			viewport = mTransform.Find("MainArea/Container/ActorGroup/Viewport").GetComponent<Image>();
			mainArea = mTransform.Find("MainArea").gameObject;
			actorGroup = mTransform.Find("MainArea/Container/ActorGroup").gameObject;
			content = mTransform.Find("MainArea/Container/ActorGroup/Viewport/Content").gameObject;
            
		}
    }
}
