/*
 * Binds the guild recommendation panel to fields: a search bar, a Tips toggle area and a scrolling
 * GuildGroup list. All of them are resolved once in the constructor, from paths under the root
 * Transform given to ComponentBase.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using UnityEngine.EventSystems;
using HotUpdate.Play;

namespace HotUpdate.Play 
{
    public class GuildRecommendComponent : ComponentBase 
    {
        /// <summary>
        /// searchClearBtn is an S3Button nested inside SearchInput, so it is found through that
        /// parent's path.
        /// </summary>
        [HideInInspector] public S3Button searchClearBtn;
        [HideInInspector] public Image di;
        [HideInInspector] public Image searchInput;
        [HideInInspector] public Image searchIcon;
        [HideInInspector] public Image toggle;
        /// <summary>
        /// viewport is typed as Image here, so the Viewport node must carry an Image component or
        /// this field ends up null.
        /// </summary>
        [HideInInspector] public Image viewport;
        [HideInInspector] public Image botIma;
        /// <summary>
        /// searchHolder and searchTxt are separate Text children of SearchInput, and they are bound
        /// to different fields.
        /// </summary>
        [HideInInspector] public Text searchHolder;
        [HideInInspector] public Text searchTxt;
        [HideInInspector] public Text desTxt;
        [HideInInspector] public Text emptyTxt;
        [HideInInspector] public GameObject tips;
        [HideInInspector] public GameObject guildGroup;
        [HideInInspector] public GameObject content;

        public GuildRecommendComponent(Transform transform)  : base(transform)
        {
            searchClearBtn = mTransform.Find("SearchInput/SearchClearBtn").GetComponent<S3Button>();
            di = mTransform.Find("Di").GetComponent<Image>();
            searchInput = mTransform.Find("SearchInput").GetComponent<Image>();
            searchIcon = mTransform.Find("SearchInput/SearchIcon").GetComponent<Image>();
            // toggle holds the Image on the Tips/Toggle node, not a Toggle component. desTxt is
            // that node's Text child.
            toggle = mTransform.Find("Tips/Toggle").GetComponent<Image>();
            viewport = mTransform.Find("GuildGroup/Viewport").GetComponent<Image>();
            botIma = mTransform.Find("BotIma").GetComponent<Image>();
            searchHolder = mTransform.Find("SearchInput/SearchHolder").GetComponent<Text>();
            searchTxt = mTransform.Find("SearchInput/SearchTxt").GetComponent<Text>();
            desTxt = mTransform.Find("Tips/Toggle/DesTxt").GetComponent<Text>();
            emptyTxt = mTransform.Find("GuildGroup/EmptyTxt").GetComponent<Text>();
            tips = mTransform.Find("Tips").gameObject;
            guildGroup = mTransform.Find("GuildGroup").gameObject;
            content = mTransform.Find("GuildGroup/Viewport/Content").gameObject;
        }

    }
}
