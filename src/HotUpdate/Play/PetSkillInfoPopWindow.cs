/*
 * A popup showing a pet's current skill and, if a next level exists, that level's skill
 * description. It is opened from PetInfoWindow with a PetInfo and closed through the mask or the
 * close button.
 */
namespace HotUpdate.Play
{
	using System.Collections.Generic;
	using AOT;
	using HotUpdate;
	using DG.Tweening;
	using UnityEngine;

	public class PetSkillInfoPopWindow : DoWindow
	{
		private PetSkillInfoPopComponent component;
		private Vector2 defaultPanelSize;

		public PetSkillInfoPopWindow()
		{
			LoadViewPrefab("Pet/PetSkillInfoPop.prefab");
		}
		protected override void OnInited()
		{
			base.OnInited();
			component = new PetSkillInfoPopComponent(Transform);
			// The prefab's panel size is saved here so that a non-max pet shown after a max-level
			// one gets the full layout back.
			defaultPanelSize = component.contentPanel.GetComponent<RectTransform>().sizeDelta;
			component.mark.OnClickEvent = Close;
			component.closeBtn.OnClickEvent = Close;
		}

		protected override void OnShow()
		{
			base.OnShow();
            // The mask is shown only while the popup is visible, and clicking it closes the popup.
            GameObjectUtil.SetActive(component.mark, true);
		}

		protected override void OnHide()
		{
            GameObjectUtil.SetActive(component.mark, false);
            base.OnHide();
		}

		protected override void OnRegister()
		{
			base.OnRegister();
		}

		protected override void OnFixedLanguage()
		{
			base.OnFixedLanguage();
			component.fullLevelTxt.text = Singleton<Lang>.Ins.Get("已满级");
		}

		public override void SwitchView(int systemId, object data = null)
		{
			base.SwitchView(systemId, data);

			if (data != null)
			{
				PetInfo petInfo = data as PetInfo;
				RefreshInfo(petInfo);
			}
		}

		private void RefreshInfo(PetInfo petInfo)
		{
            // As in PetInfoWindow, a pet that is not active is described at level 1.
            int curLv = petInfo.IsActive ? petInfo.Level : 1;

            PetSkillDB petSkill = DB.Get<PetSkillDB>(ManagedSingleton<PetAbsData>.Ins.GetSkill(petInfo.DB.id, curLv));
            DB.Get<PetDB>(petInfo.DB.id);
            component.curDesTxt.text = Singleton<Lang>.Ins.DBGet(petSkill.upSkillDesc, petSkill.describeParam);

            component.level_Txt.text = curLv.ToString();

            LoadTex2d(UIAssetDefine.AtLoadSkill + petSkill.showHalfSkillName, component.icon_Ima);

            component.nameTxt.text = Singleton<Lang>.Ins.DBGet(petSkill.name);

            int nextLv = curLv + 1;
            // Example: at level 3 this looks up the level 4 skill. A null result means no next
            // level, so the popup shows its max-level layout.
            PetSkillDB nextSkill = DB.Get<PetSkillDB>(ManagedSingleton<PetAbsData>.Ins.GetSkill(petInfo.DB.id, nextLv));

            if (nextSkill != null)
            {
                component.levelTxt.text = "LV." + nextLv.ToString();
                component.nextDesTxt.text = Singleton<Lang>.Ins.DBGet(nextSkill.upSkillDesc, nextSkill.describeParam);
                component.contentPanel.GetComponent<RectTransform>().sizeDelta = defaultPanelSize;
                GameObjectUtil.SetActive(component.conditionTxt.gameObject, true);
            }
            else
            {
                //满级
                component.contentPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(649f, 433);
                GameObjectUtil.SetActive(component.conditionTxt.gameObject, false);
            }
            
            GameObjectUtil.SetActive(component.arrow.gameObject, true);
            // The next-skill block and the max-level label are never shown together.
            GameObjectUtil.SetActive(component.nextSkill.gameObject, nextSkill != null);
            GameObjectUtil.SetActive(component.fullLevelTxt.gameObject, nextSkill == null);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The content panel is registered as the popup's area.
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
	}
}
