/*
 * Escort head bar with a health fill: OnInit finds the hp_bg_img and hp_img children,
 * ValidateHpActive shows the background for living units and hides it for dead ones, and
 * ValidateHp sets the mask fill to Hp divided by MaxHp.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class EscortHead : BaseHead<EscortData>
    {
        private GameObject hp_bg_img;
        private SpriteRendererMask hp_mask;

        public override void ValidateHp()
        {
            if (Released || !HeadRoot)
                return;
            // The fill is only updated while the head and its background are visible, which is why
            // SetActive refreshes it when the head is shown again.
            if (!Active || !hp_bg_img.activeSelf)
                return;
            // For example, Hp 250 of MaxHp 1000 gives a fill amount of 0.25.
            hp_mask.FillAmount = (float)BigInt.DividerToDouble(unitData.Hp, unitData.MaxHp);
        }

        public override void ValidateHpActive()
        {
            if (Released || !HeadRoot)
                return;

            if (!unitData.IsDead)
            {
                if (!hp_bg_img.activeSelf)
                    hp_bg_img.SetActive(true);
                ValidateHp();
            }
            else
            {
                hp_bg_img.SetActive(false);
            }
        }

        public override bool SetActive(bool value)
        {
            if (base.SetActive(value))
            {
                if (Active)
                    ValidateHp();
                return true;
            }
            return false;
        }

        public override void ValidateText()
        {
            if (Released || !HeadRoot)
                return;
        }

        protected override string GetPrefabPath()
        {
            return "UI/Fight/HeadBar/EscortHeadBar.prefab";
        }

        protected override void OnInit()
        {
            base.OnInit();
            hp_bg_img = HeadRoot.transform.Find("hp_bg_img").gameObject;
            hp_mask = hp_bg_img.transform.Find("hp_img").GetComponent<SpriteRendererMask>();
            ValidateText();
            ValidateHpActive();
        }
    }
}
