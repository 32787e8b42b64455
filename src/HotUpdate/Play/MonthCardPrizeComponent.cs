/*
 * Wraps one daily reward slot by finding its icon, mask, tick, hD marker and count text by child
 * name. MonthCardItem builds one for each slot on every redraw and sets the three overlay images
 * from the card state.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class MonthCardPrizeComponent : ComponentBase
    {
        [HideInInspector] public Image icon;
        [HideInInspector] public Image mask;
        [HideInInspector] public Image tick;
        [HideInInspector] public Image hD;
        [HideInInspector] public Text count_Txt;
        
        public MonthCardPrizeComponent(Transform transform) : base(transform) {
            icon = mTransform.Find("Icon").GetComponent<Image>();
            mask = mTransform.Find("Mask").GetComponent<Image>();
            tick = mTransform.Find("Tick").GetComponent<Image>();
            hD = mTransform.Find("HD").GetComponent<Image>();
            count_Txt = mTransform.Find("Count_Txt").GetComponent<Text>();
        }
    }
}
