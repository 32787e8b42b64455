/*
 * Binds the UI of one stronghold selection entry to fields. The constructor receives the entry's
 * root Transform and looks up each child by its slash-separated path under mTransform, which comes
 * from ComponentBase. It stores the button, image, text or GameObject found at that path. Every
 * path must exist under the root: Transform.Find returns null for a missing child, and the chained
 * GetComponent or gameObject call then throws, so construction stops part-way. HideInInspector
 * keeps these public fields out of the Unity Inspector.
 */
using TMPro;
using UnityEngine.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class StrongholdSelectItemComponent:ComponentBase
    {
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button add_Btn = null;
        [HideInInspector]
        public HotUpdate.UIExtern.S3Button pointBtn = null;
        [HideInInspector]
        public UnityEngine.UI.Image di = null;
        [HideInInspector]
        public UnityEngine.UI.Image botIma = null;
        [HideInInspector]
        public UnityEngine.UI.Image addIcon = null;
        [HideInInspector]
        public UnityEngine.UI.Image wuxing = null;
        [HideInInspector]
        public UnityEngine.UI.Image hp = null;
        [HideInInspector]
        public UnityEngine.UI.Image light = null;
        [HideInInspector]
        public UnityEngine.UI.Image hot = null;
        [HideInInspector]
        public UnityEngine.UI.Image hotIcon = null;
        [HideInInspector]
        public UnityEngine.UI.Text quality = null;
        [HideInInspector]
        public UnityEngine.UI.Text hpTxt = null;
        [HideInInspector]
        public UnityEngine.UI.Text hotNum = null;
        [HideInInspector]
        public GameObject info = null;
        [HideInInspector]
        public GameObject modelParent = null;
        [HideInInspector]
        public GameObject effectPoint = null;

        /// <summary>
        /// All lookups run here, so the fields are ready as soon as the object exists. A child that
        /// exists but lacks the requested component does not throw; GetComponent just leaves that
        /// field null.
        /// </summary>
        public StrongholdSelectItemComponent(Transform transform)  : base(transform)
        {
            add_Btn = mTransform.Find("Add_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
            pointBtn = mTransform.Find("PointBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            di = mTransform.Find("Di").GetComponent<UnityEngine.UI.Image>();
            botIma = mTransform.Find("BotIma").GetComponent<UnityEngine.UI.Image>();
            // AddIcon is looked up under Add_Btn, so it is the icon inside the add button, not a
            // sibling of it.
            addIcon = mTransform.Find("Add_Btn/AddIcon").GetComponent<UnityEngine.UI.Image>();
            wuxing = mTransform.Find("Info/Wuxing").GetComponent<UnityEngine.UI.Image>();
            hp = mTransform.Find("Info/Hp").GetComponent<UnityEngine.UI.Image>();
            // Light is nested under Info/Hp, and HpTxt is found there too, so both sit inside the
            // hp image's subtree.
            light = mTransform.Find("Info/Hp/Light").GetComponent<UnityEngine.UI.Image>();
            hot = mTransform.Find("Info/Hot").GetComponent<UnityEngine.UI.Image>();
            hotIcon = mTransform.Find("Info/Hot/HotIcon").GetComponent<UnityEngine.UI.Image>();
            quality = mTransform.Find("Info/Quality").GetComponent<UnityEngine.UI.Text>();
            hpTxt = mTransform.Find("Info/Hp/HpTxt").GetComponent<UnityEngine.UI.Text>();
            hotNum = mTransform.Find("Info/Hot/HotNum").GetComponent<UnityEngine.UI.Text>();
            // Info is kept as a GameObject, not a component. Wuxing, hp, light, hot, hotIcon,
            // quality, hpTxt, hotNum, modelParent and effectPoint all lie under it, so
            // deactivating it also hides every one of them.
            info = mTransform.Find("Info").gameObject;
            modelParent = mTransform.Find("Info/ModelParent").gameObject;
            effectPoint = mTransform.Find("Info/EffectPoint").gameObject;
        }
    }
}
