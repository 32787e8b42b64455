/*
 * Caches the parts of one list entry's UI in public fields for other code to fill and wire up.
 * Each part is found by a path relative to the transform given to the constructor. Lookups happen
 * once at construction, and a missing child makes the chained call throw.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GuildItemComponent : ComponentBase
    {
        [HideInInspector] public S3Button joinBtn;
        [HideInInspector] public Image totem;
        [HideInInspector] public Image logo;
        [HideInInspector] public Image memberIcon;
        /// <summary>
        /// name holds the Text component on the Name child, not a string.
        /// </summary>
        [HideInInspector] public Text name;
        [HideInInspector] public Text joinTxt;
        [HideInInspector] public Text conditionTxt;
        [HideInInspector] public Text level;
        [HideInInspector] public Text levelTxt;
        [HideInInspector] public Text memberCount;
        [HideInInspector] public GameObject member;

        public GuildItemComponent(Transform transform) : base(transform)
        {
            joinBtn = mTransform.Find("JoinBtn").GetComponent<S3Button>();
            totem = mTransform.Find("Totem").GetComponent<Image>();
            // Logo is nested under Totem, so hiding the totem also hides the logo.
            logo = mTransform.Find("Totem/Logo").GetComponent<Image>();
            memberIcon = mTransform.Find("Member/MemberIcon").GetComponent<Image>();
            name = mTransform.Find("Name").GetComponent<Text>();
            joinTxt = mTransform.Find("JoinBtn/JoinTxt").GetComponent<Text>();
            conditionTxt = mTransform.Find("ConditionTxt").GetComponent<Text>();
            level = mTransform.Find("Level").GetComponent<Text>();
            // LevelTxt is a child of the Level text, so both labels move and hide together.
            levelTxt = mTransform.Find("Level/LevelTxt").GetComponent<Text>();
            memberCount = mTransform.Find("Member/MemberCount").GetComponent<Text>();
            member = mTransform.Find("Member").gameObject;
        }
    }
}
