/*
 * Finds the area map view's close button, images, title text and containers under the given
 * transform by fixed child paths and keeps them in public fields for the owning view to use.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class AreaMapComponent : ComponentBase
    {
        [HideInInspector] public HotUpdate.UIExtern.S3Button btnClose;
        [HideInInspector] public Image bg;
        [HideInInspector] public Image map;
        [HideInInspector] public Image leaderIcon;
        [HideInInspector] public Image iconPools;
        [HideInInspector] public Image titleBg;
        [HideInInspector] public Text titleTxt;
        [HideInInspector] public GameObject container;
        [HideInInspector] public GameObject mapIcons;
        [HideInInspector] public GameObject iconlist;

        /// <summary>
        /// Each path is relative to mTransform, so the prefab must keep this exact hierarchy; if
        /// any child is renamed or moved, Find returns null and the GetComponent or gameObject call
        /// on it throws, which stops construction.
        /// </summary>
        public AreaMapComponent(Transform transform) : base(transform)
        {
            btnClose = mTransform.Find("container/BtnClose").GetComponent<HotUpdate.UIExtern.S3Button>();
            bg = mTransform.Find("bg").GetComponent<Image>();
            map = mTransform.Find("container/Map").GetComponent<Image>();
            leaderIcon = mTransform.Find("container/Map/LeaderIcon").GetComponent<Image>();
            iconPools = mTransform.Find("container/Map/MapIcons/iconPools").GetComponent<Image>();
            titleBg = mTransform.Find("container/TitleBg").GetComponent<Image>();
            titleTxt = mTransform.Find("container/TitleBg/TitleTxt").GetComponent<Text>();
            container = mTransform.Find("container").gameObject;
            mapIcons = mTransform.Find("container/Map/MapIcons").gameObject;
            iconlist = mTransform.Find("container/iconlist").gameObject;
        }
    }
}
