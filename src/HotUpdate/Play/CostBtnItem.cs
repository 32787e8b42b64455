/*
 * Wraps one cost button's transform. The constructor looks up the button's parts once: its
 * background, free-text label, the cost and exp sub-groups with their icons and numbers, and its
 * S3Button. Callers then fill those fields directly, switch the button on or off through
 * GameObjectUtil, and can move it to the front of its sibling order.
 */
using AOT;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;

using SuperScrollView;


using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CostBtnItem
    {
        public Transform transform;

        public Image bg;
        public Text costNum;
        public Text freeTxt;
        public Image costIcon;
        public GameObject exp;
        public GameObject cost;
        public Image expIcon;
        public Text expValue;
        public S3Button btn;

        public CostBtnItem(Transform transform)
        {
            this.transform = transform;
            // Each lookup uses a fixed child path. If a child is renamed or missing, Find returns
            // null and the GetComponent call throws here, during construction.
            bg = transform.Find("Bg").GetComponent<Image>();
            costIcon = transform.Find("Cost/CostIcon").GetComponent<Image>();
            expIcon = transform.Find("Exp/ExpIcon").GetComponent<Image>();
            freeTxt = transform.Find("FreeTxt").GetComponent<Text>();
            costNum = transform.Find("Cost/CostNum").GetComponent<Text>();
            expValue = transform.Find("Exp/ExpValue").GetComponent<Text>();

            exp = transform.Find("Exp").gameObject;
            cost = transform.Find("Cost").gameObject;

            btn = transform.GetComponent<S3Button>();
        }

        public void SetActive(bool isActive)
        {
            GameObjectUtil.SetActive(transform, isActive);
        }

        public void SetAsFirstSibling()
        {
            transform.SetAsFirstSibling();
        }
    }
}
