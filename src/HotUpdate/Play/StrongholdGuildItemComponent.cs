/*
 * Caches these elements, each found by path under mTransform in the constructor: a flog image with
 * its nested flogLogo, a BotIma image, a rank image with its RankTxt text, and a Name text.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class StrongholdGuildItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image flog;
        [HideInInspector]
        public Image flogLogo;
        [HideInInspector]
        public Image botIma;
        [HideInInspector]
        public Image rank;
        [HideInInspector]
        public Text name;
        [HideInInspector]
        public Text rankTxt;
        public StrongholdGuildItemComponent(Transform transform) : base(transform)
        {
            flog = mTransform.Find("Flog").GetComponent<Image>();
            flogLogo = mTransform.Find("Flog/FlogLogo").GetComponent<Image>();
            botIma = mTransform.Find("BotIma").GetComponent<Image>();
            rank = mTransform.Find("Rank").GetComponent<Image>();
            name = mTransform.Find("Name").GetComponent<Text>();
            // RankTxt is a child of Rank, so deactivating the Rank GameObject also hides the
            // number text.
            rankTxt = mTransform.Find("Rank/RankTxt").GetComponent<Text>();
        }
    }
}
