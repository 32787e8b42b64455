/*
 * Binds a timer row whose nodes nest three deep: Time, then DescribeTxt, then TimeTxt. This means
 * timeTxt is a child of describeTxt and deactivating the Time node hides all three, while any
 * missing level makes the constructor throw.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopTimeItemComponent : ComponentBase
    {
        [HideInInspector] public UnityEngine.UI.Image time;
        [HideInInspector] public UnityEngine.UI.Text describeTxt;
        [HideInInspector] public UnityEngine.UI.Text timeTxt;
        public ShopTimeItemComponent(Transform transform) : base(transform)
        {
            time = mTransform.Find("Time").GetComponent<UnityEngine.UI.Image>();
            describeTxt = mTransform.Find("Time/DescribeTxt").GetComponent<UnityEngine.UI.Text>();
            timeTxt = mTransform.Find("Time/DescribeTxt/TimeTxt").GetComponent<UnityEngine.UI.Text>();
        }
    }
}
