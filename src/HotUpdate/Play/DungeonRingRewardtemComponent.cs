/*
 * Binds one reward row: the constructor looks up five direct children of mTransform, two Image and
 * three Text, and caches them in public fields.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using TMPro;

namespace HotUpdate.Play
{
    public class DungeonRingRewardtemComponent : ComponentBase
    {
        [HideInInspector] public Image curImg;
        [HideInInspector] public Image selected;

        [HideInInspector] public Text rankTxt1;
        [HideInInspector] public Text numTxt;
        [HideInInspector] public Text numTxt0;

        public DungeonRingRewardtemComponent(Transform transform) : base(transform)
        {
            // Each path is a single name, so these nodes must be immediate children of the row's
            // transform.
            curImg = mTransform.Find("curImg").GetComponent<Image>();
            selected = mTransform.Find("Selected").GetComponent<Image>();

            rankTxt1 = mTransform.Find("RankTxt1").GetComponent<Text>();
            numTxt = mTransform.Find("NumTxt").GetComponent<Text>();
            numTxt0 = mTransform.Find("NumTxt0").GetComponent<Text>();
        }
    }
}
