/*
 * A detail popup for one pet. It shows the pet's skill, two attribute values, its level, upgrade
 * progress and 3D model, plus buttons to add the pet to a team or remove it, and to upgrade or
 * compose it. SwitchView receives the PetInfo and calls LoadInfoPanle to fill the panel. The
 * Pet_Level_Update event refreshes the panel through RefreshInfoPanel and plays an effect. Both
 * fill paths end by calling RefreshInfoModel, RefreshUpgradeInfo, RefreshLeftBtn and
 * RefreshRightBtn. The model is reused while the window is shown and is returned to UnitFactory in
 * OnHide.
 */
namespace HotUpdate.Play
{
	using System.Collections.Generic;
	using AOT;
	using HotUpdate;
	using HotUpdate.Event;
	using DG.Tweening;
	using HotUpdate.UIExtern;
	using UnityEngine;
	using UnityEngine.UI;
	public class PetInfoWindow : UIView
	{
		private PetInfoPanelComponent component;

		/// <summary>
		/// 当前需要显示详细信息的宠物信息
		/// </summary>
		private PetInfo petInfo;
		
		/// <summary>
		/// 宠物升级进度条
		/// </summary>
		private ProcessBar processBar;

		/// <summary>
		/// 初始左边按钮位置
		/// </summary>
		private Vector3 originLeftBtnPos;
		/// <summary>
		/// 初始右侧按钮位置
		/// </summary>
		private Vector3 originRightBtnPos;

		/// <summary>
		/// 宠物模型
		/// </summary>
		private UIUnit infoUnit;
		/// <summary>
		/// Asset id of the loaded model, or -1 when none is loaded. RefreshInfoModel compares
		/// against it, and ClearInfoModel resets it so the next show loads a model again.
		/// </summary>
		private int infoUnitAsset = -1;
		private UnitRocker rocker;

		/// <summary>
		/// 上阵效果
		/// </summary>
		private PetAttrItem upAttrItem;

		/// <summary>
		/// 拥有效果
		/// </summary>
		private PetAttrItem holdAttrItem;

		public PetInfoWindow()
		{
			LoadViewPrefab("Pet/PetInfoPanel.prefab");
		}

		#region  界面加载与释放

		protected override void OnInited()
		{
			base.OnInited();
			// Everything below reads component, so it has to be built first.
			component = new PetInfoPanelComponent(Transform);

			component.middle_Img.Gray(true);
            component.left_Btn.OnClickEvent   = OnClickLeftBtn;
            component.right_Btn.OnClickEvent  = OnClickRightBtn;
            component.nextSkillBtn.OnClickEvent = () =>
                                                  {
                                                      // The popup gets whatever petInfo holds at click
                                                      // time, so it always shows the pet currently
                                                      // displayed.
                                                      Singleton<WindowManager>.Ins.Open<PetSkillInfoPopWindow>(UIRootType.PopUI, petInfo);
                                                  };
            component.closeInfo_Btn.OnClickEvent = Close;

            //记录下初始左右按钮位置
            originLeftBtnPos  = component.left_Btn.image.rectTransform.anchoredPosition;
			// These positions are saved before any refresh moves the buttons, so the layout code
			// can put them back when both buttons are visible again.
			originRightBtnPos = component.right_Btn.image.rectTransform.anchoredPosition;
			processBar        = component.upgradeProGroup.GetComponent<ProcessBar>();

			upAttrItem   = new PetAttrItem(component.upEffectDes_Txt.transform);
			holdAttrItem = new PetAttrItem(component.holdEffectDes_Txt.transform);

		}

		protected override void OnHide()
		{
			base.OnHide();
			// The model is returned on every hide, so reopening the window always loads it fresh.
			ClearInfoModel();
		}
		#endregion

		#region  事件
		protected override void OnRegister()
		{
			base.OnRegister();
			// The subscription must match the RemoveEvent in OnUnRegister. Otherwise a closed
			// window would keep refreshing.
			Singleton<EventModule>.Ins.WatchEvent(EventId.Pet_Level_Update, OnPetLevelUpdate);
		}

		protected override void OnUnRegister()
		{
			base.OnUnRegister();
			Singleton<EventModule>.Ins.RemoveEvent(EventId.Pet_Level_Update, OnPetLevelUpdate);
		}

		protected override void OnFixedLanguage()
		{
            base.OnFixedLanguage();
			component.upEffect_Txt.text = Singleton<Lang>.Ins.Get("上阵效果");
			component.holdEffect_Txt.text = Singleton<Lang>.Ins.Get("拥有效果");
			component.middle_Txt.text = Singleton<Lang>.Ins.Get("未获得");
		}

		public override void SwitchView(int systemId, object data = null)
		{
			base.SwitchView(systemId, data);

			// When data is null, the previously shown pet stays. When data is not a PetInfo,
			// petInfo becomes null and LoadInfoPanle returns early.
			if (data != null)
			{
				//需要显示的宠物信息
				petInfo = data as PetInfo;
				LoadInfoPanle();
			}
		}
		#endregion
		
		#region  动画
        protected override void OnOpenAnim(System.Action onAnimEnd)
        {
			//播放界面动画
			component.mainArea.transform.DOScale(1, 0.2f);
			base.OnOpenAnim(onAnimEnd);
		}
		protected override void OnCloseAnim(System.Action onAnimEnd)
		{
			component.mainArea.transform.DOScale(0, 0.2f);
			base.OnOpenAnim(onAnimEnd);
		}
		#endregion

		#region  点击事件

		private void OnClickLeftBtn()
		{
			if (petInfo == null)
			{
				return;
			}
			//判断是否已经上阵，如果已经上阵，则卸下
			if (!petInfo.IsPutOn)
			{
				CheckPut();
			}
			else
			{
				// The member is removed from the pet's selected team using the entry that TeamInfo
				// stores for that team index.
				BaseRequester<PetRequester>.Ins.TeamRemoveMember(petInfo.selectedTeam, petInfo.TeamInfo[petInfo.selectedTeam]);
				Close();
			}
		}

		/// <summary>
		/// 检测宠物是否可以上阵
		/// </summary>
		private void CheckPut()
		{
			//是否有空位
			PetInfo[] curTeamInfoArr = ManagedSingleton<PetAbsData>.Ins.GetTeamInfo(petInfo.selectedTeam);

			// Both arrays have room for three team slots, indexed 0 to 2 like the loop below.
			bool[] isNullArr = new bool[3];

			bool[] isOpen = new bool[3];
			int    totalOpen = 0; //当前阶位已开启的宠格子数量
			for (int i = 0; i < 3; i++)
			{
				isNullArr[i] = curTeamInfoArr[i] == null; //当前配置中的宠物是否为空
				isOpen[i] = ManagedSingleton<PetAbsData>.Ins.CellIsOpen(i);  //格子是否开启
				if (isOpen[i])
				{
					totalOpen++;
				}
			}
			
			if (totalOpen == 0) //当前境界没有开启宠格子
			{
                //宠格子开启提示面板
                ManagedSingleton<PetAbsData>.Ins.CellIsOpen(0, true);
			}
			else if (totalOpen == 1)
			{
				BaseRequester<PetRequester>.Ins.TeamAddMember(petInfo.DB.id, petInfo.selectedTeam, 0);
			}
			else
			{
				bool isMach = false;

				// Only the first totalOpen slots are scanned, in order, and the first empty one
				// gets the request. Example: with two open cells, slot 0 filled and slot 1 empty,
				// the request goes to slot 1.
				for (int i = 0; i < totalOpen; i++)
				{
					if (isNullArr[i])
					{
						isMach = true;
						//当前格子为空
						BaseRequester<PetRequester>.Ins.TeamAddMember(petInfo.DB.id, petInfo.selectedTeam, i);
						break;
					}
				}

				//没有空位，弹出替换面板
				if (!isMach)
				{
					// Every scanned slot is occupied, so the pet view shows its replace choice for
					// totalOpen slots.
					Singleton<ViewManager>.Ins.Get<PetView>().RefreshReplace(totalOpen);
				}
			}
			// The window closes in every branch, including the locked case, after the request or
			// the prompt.
			Close();
		}

		private void OnClickRightBtn()
		{
			// Inactive pets show no right button, and this guard also stops clicks on them.
			if (petInfo == null || !petInfo.IsActive)
			{
				return;
			}

			//满级请求合成
			if (petInfo.IsMaxLevel)
			{
				// The window stays open. The panel updates later when the level event arrives.
				BaseRequester<PetRequester>.Ins.Compose(petInfo.DB.id);
			}
			else
			{
				//升级
				BaseRequester<PetRequester>.Ins.Upgrade(petInfo.DB.id);
			}
		}

		/// <summary>
		/// 刷新宠物详细信息
		/// </summary>
		private void RefreshInfoPanel()
		{
			if (petInfo == null)
			{
				return;
			}

            // A pet that is not active is previewed at level 1 for skill and attributes, but the
            // level text still shows petInfo.Level.
            int curLv = petInfo.IsActive ? petInfo.Level : 1;

			PetSkillDB petSkill = DB.Get<PetSkillDB>(ManagedSingleton<PetAbsData>.Ins.GetSkill(petInfo.DB.id, curLv));

			PetDB petDB = DB.Get<PetDB>(petInfo.DB.id);

			component.skillDes_Txt.text = Singleton<Lang>.Ins.DBGet(petSkill.upSkillDesc, petSkill.describeParam);

			foreach (var pair in petDB.FIGHT_INIT_AttributeStruct1)
			{
				if (pair.Key >= 0)
				{
					// Only the first entry with a non-negative key is used. Its value is init +
					// (level - 1) × per-level value, so init 100 with 20 per level at level 5
					// gives 100 + 4 × 20 = 180.
					int attrValue = pair.Value + (curLv - 1) * petDB.FIGHT_AttributeStruct1[pair.Key];
					// Unlike LoadInfoPanle, which calls SetData with the key, only the value is
					// updated here, because the attribute kind does not change on level-up.
					upAttrItem.SetAttrUp(attrValue);
					break;
				}
			}

			foreach (var pair in petDB.GROWTH_INIT_AttributeStruct1)
			{
				if (pair.Key >= 0)
				{
					int attrValue = pair.Value + (curLv - 1) * petDB.GROWTH_AttributeStruct1[pair.Key];
					holdAttrItem.SetAttrUp(attrValue);
					break;
				}
			}

			component.name_Txt.text = Singleton<Lang>.Ins.DBGet(petDB.name);
			component.lv_Txt.text = "Lv." + petInfo.Level.ToString();
            component.lv_Txt.color = petInfo.IsMaxLevel ? Color.yellow : Color.white;
			component.skillLvTxt.text = petInfo.Level.ToString();

			//设置左边按钮是否显示
			GameObjectUtil.SetActive(component.left_Btn.gameObject, petInfo.IsActive);
			//设置右边按钮是否显示
			GameObjectUtil.SetActive(component.right_Btn.gameObject, petInfo.IsActive && (petInfo.HasComposeTarget || !petInfo.IsMaxLevel));
			//设置中间按钮是否显示
			GameObjectUtil.SetActive(component.middle_Img.gameObject, !petInfo.IsActive);
            
            //如果左侧按钮不显示，则右侧按钮需要调整下位置
            if (component.left_Btn.gameObject.activeSelf)
            {
                // These branches read the activeSelf just set above, so this layout must run after
                // the SetActive calls. A lone button moves to the middle image's position.
                component.right_Btn.image.rectTransform.anchoredPosition = originRightBtnPos;
            }
            else
            {
                component.right_Btn.image.rectTransform.anchoredPosition = component.middle_Img.rectTransform.anchoredPosition;
            }

            //如果右侧按钮不现实，则左侧按钮需要调整下位置
            if (component.right_Btn.gameObject.activeSelf)
            {
                component.left_Btn.image.rectTransform.anchoredPosition = originLeftBtnPos;
            }
            else
            {
                component.left_Btn.image.rectTransform.anchoredPosition = component.middle_Img.rectTransform.anchoredPosition;
            }

			PetTypeDB petTypeDB = DB.Get<PetTypeDB>(petInfo.DB.type);
			LoadTex2d(UIAssetDefine.AtLoadCommon + petTypeDB.petIcon, component.wuXing_Img);
			LoadTex2d(UIAssetDefine.AtLoadSkill + petSkill.showHalfSkillName, component.skillIcon_Img);
			//刷新模型
			RefreshInfoModel(petDB.model, petDB.infoYPos);
			//更新升级进度条
			RefreshUpgradeInfo();
			//刷新左侧按钮显示文本
			RefreshLeftBtn();
			//刷新右侧按钮显示文本
			RefreshRightBtn();
		}

		/// <summary>
		/// This is the first fill after SwitchView. It matches RefreshInfoPanel except that the
		/// attribute items receive their key through SetData.
		/// </summary>
		private void LoadInfoPanle()
		{
			if (petInfo == null)
			{
				return;
			}

            int curLv = petInfo.IsActive ? petInfo.Level : 1;

            PetSkillDB petSkill = DB.Get<PetSkillDB>(ManagedSingleton<PetAbsData>.Ins.GetSkill(petInfo.DB.id, curLv));

			PetDB petDB = DB.Get<PetDB>(petInfo.DB.id);

			component.skillDes_Txt.text = Singleton<Lang>.Ins.DBGet(petSkill.upSkillDesc, petSkill.describeParam);

			foreach (var pair in petDB.FIGHT_INIT_AttributeStruct1)
			{
				if (pair.Key >= 0)
				{
					int attrValue = pair.Value + (curLv - 1) * petDB.FIGHT_AttributeStruct1[pair.Key];
					upAttrItem.SetData(pair.Key, attrValue);
					break;
				}
			}

			foreach (var pair in petDB.GROWTH_INIT_AttributeStruct1)
			{
				if (pair.Key >= 0)
				{
					int attrValue = pair.Value + (curLv - 1) * petDB.GROWTH_AttributeStruct1[pair.Key];
					holdAttrItem.SetData(pair.Key, attrValue);
					break;
				}
			}

			component.name_Txt.text = Singleton<Lang>.Ins.DBGet(petDB.name);
			component.lv_Txt.text = "Lv." + petInfo.Level.ToString();
			// Yellow marks a max-level pet.
			component.lv_Txt.color = petInfo.IsMaxLevel ? Color.yellow : Color.white;
            component.skillLvTxt.text = petInfo.Level.ToString();

            //设置左边按钮是否显示
            GameObjectUtil.SetActive(component.left_Btn.gameObject, petInfo.IsActive);
			//设置右边按钮是否显示
			GameObjectUtil.SetActive(component.right_Btn.gameObject, petInfo.IsActive && (petInfo.HasComposeTarget || !petInfo.IsMaxLevel));
			//设置中间按钮是否显示
			GameObjectUtil.SetActive(component.middle_Img.gameObject, !petInfo.IsActive);

			//如果左侧按钮不显示，则右侧按钮需要调整下位置
			if (component.left_Btn.gameObject.activeSelf)
			{
				component.right_Btn.image.rectTransform.anchoredPosition = originRightBtnPos;
			}
			else
			{
				component.right_Btn.image.rectTransform.anchoredPosition = component.middle_Img.rectTransform.anchoredPosition;
			}

			//如果右侧按钮不现实，则左侧按钮需要调整下位置
			if (component.right_Btn.gameObject.activeSelf)
			{
				component.left_Btn.image.rectTransform.anchoredPosition = originLeftBtnPos;
			}
			else
			{
				component.left_Btn.image.rectTransform.anchoredPosition = component.middle_Img.rectTransform.anchoredPosition;
			}

			PetTypeDB petTypeDB = DB.Get<PetTypeDB>(petInfo.DB.type);
			LoadTex2d(UIAssetDefine.AtLoadCommon + petTypeDB.petIcon, component.wuXing_Img);
			LoadTex2d(UIAssetDefine.AtLoadSkill + petSkill.showHalfSkillName, component.skillIcon_Img);
			//刷新模型
			RefreshInfoModel(petDB.model, petDB.infoYPos);
			//更新升级进度条
			RefreshUpgradeInfo();
			//刷新左侧按钮显示文本
			RefreshLeftBtn();
			//刷新右侧按钮显示文本
			RefreshRightBtn();
      
		}
		#endregion

		#region  响应回调

		private void OnPetLevelUpdate(object data)
		{
			// The payload is the list of pet ids whose level changed.
			List<int> petIdList = data as List<int>;
			if (petIdList == null || petIdList.Count == 0)
			{
				return;
			}

			// List.Find returns the matching id, or 0 when none matches. So the test passes only
			// when the shown pet's id is in the list and is positive.
			if (petInfo != null && petIdList.Find(i=>i == petInfo.DB.id) > 0)
			{
				RefreshInfoPanel();
				PlayEffect();
			}
		}

		private void PlayEffect()
        {
			EffectUtils.PlayEffect(2100002, component.petIcon.transform, Vector3.zero);
        }

		private void RefreshLeftBtn()
		{
			// The label reflects the current team state: remove if the pet is on a team, add
			// otherwise.
			component.left_Btn_Txt.text = petInfo.IsPutOn ? Singleton<Lang>.Ins.Get("卸下") : Singleton<Lang>.Ins.Get("上阵");
		}

		private void RefreshRightBtn()
		{
			component.right_Btn_Txt.text = petInfo.IsMaxLevel ? Singleton<Lang>.Ins.Get("合成") : Singleton<Lang>.Ins.Get("升级");

			// The label picks compose or upgrade. The button is grayed when the matching action
			// isn't possible yet, but OnClickRightBtn still sends the request.
			if (petInfo.IsMaxLevel)
			{
				if (!petInfo.CanCompose)
				{
					component.right_Btn.SetGray();
				}
                else
                {
                    component.right_Btn.SetDefault();
                }
			}
			else
			{
				if (!petInfo.CanUpgrade)
				{
					component.right_Btn.SetGray();
				}
				else
				{
                    component.right_Btn.SetDefault();
                }
			}
		}

		private void RefreshUpgradeInfo()
		{
			if (petInfo != null)
			{
				component.upgradePro_Txt.text = string.Format("{0}/{1}", petInfo.UpgradeOwnCostNum, petInfo.UpgradeNeedCostNum);
				// Casting to float first keeps the fraction, so 3 owned of 10 needed gives 0.3
				// instead of integer 0.
				processBar.SetProcess((float)petInfo.UpgradeOwnCostNum / petInfo.UpgradeNeedCostNum);
			}
		}
		#endregion

		private void RefreshInfoModel(int asset, float infoYPos)
		{
			// When the asset id matches, nothing is done, not even repositioning with infoYPos.
			if (infoUnitAsset != asset)
			{
				this.infoUnitAsset = asset;
				//更换模型，重新读取
				if (infoUnit != null)
				{
					// An existing unit is reused by loading the new model into it, rather than
					// taking another from the factory.
					infoUnit.LoadUnitMode(asset);
					infoUnit.Body.SetPostion(new Vector3(0f,infoYPos,0f));
					return;
				}

                // First load: a unit is taken from the factory, parented under petIcon, and shown.
                infoUnit = Singleton<UnitFactory>.Ins.Take<UIUnit>(2);
				infoUnit.SetParent(component.petIcon.transform);
				infoUnit.LoadUnitMode(infoUnitAsset);
				infoUnit.doShow = true;
				infoUnit.Body.SetPostion(new Vector3(0f, infoYPos, 0f));
				infoUnit.Body.SetActive(true);
			}
		}

		private void ClearInfoModel()
		{
			if (infoUnit != null)
			{
				// The unit is released before being recovered, and the reference is cleared so the
				// next RefreshInfoModel takes a new unit.
				infoUnit.Release();
				Singleton<UnitFactory>.Ins.Recover(infoUnit);
                infoUnit = null;
				infoUnitAsset = -1;
			}
		}
	}
}
