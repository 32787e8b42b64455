using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Playables;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class HirePrizePopComponent: ComponentBase
    {
        /// <summary>
        /// These field comments carry Hire_History paths, but the constructor looks up paths
        /// relative only to the transform it is given, so the root passed in decides which nodes
        /// get bound.
        /// </summary>
        [HideInInspector] //Hire_History/Container/Top
        public GameObject top;
        [HideInInspector] //Hire_History/Container/PrizePack
        public GameObject prizePack;
        [HideInInspector] //Hire_History/Container/PrizePack/Viewport/Content
        public GameObject content;
        [HideInInspector] //Hire_History/Mask
        public HotUpdate.UIExtern.S3Button mask;
        [HideInInspector] //Hire_History/Container
        public Image container;
        [HideInInspector] //Hire_History/Container/Top/Line
        public Image line;
        [HideInInspector] //Hire_History/Container/PrizePack/Viewport
        public Image viewport;
        [HideInInspector] //Hire_History/Container/Top/Title
        public Text title;

        public HirePrizePopComponent(Transform transform): base(transform)
        {
			mask = mTransform.Find("Mask").GetComponent<S3Button>();
			container = mTransform.Find("Container").GetComponent<Image>();
			line = mTransform.Find("Container/Top/Line").GetComponent<Image>();
			viewport = mTransform.Find("Container/PrizePack/Viewport").GetComponent<Image>();
			title = mTransform.Find("Container/Top/Title").GetComponent<Text>();
			top = mTransform.Find("Container/Top").gameObject;
			prizePack = mTransform.Find("Container/PrizePack").gameObject;
			// Content and the other GameObject fields need only exist, since no component is
			// requested from them.
			content = mTransform.Find("Container/PrizePack/Viewport/Content").gameObject;
            
		}
    }
}
