/*
 * Caches references to the image and text widgets of one ranking row. Each child is looked up once
 * by its path under the row's root transform, so later code can set sprites and strings through
 * fields instead of searching the hierarchy. All lookups happen in the constructor, so the row's
 * child layout must already exist when the component is built. Nothing is looked up again
 * afterwards.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class RankCommonItemComponent: ComponentBase{
		/// <summary>
		/// HideInInspector keeps these public fields out of the Unity Inspector. They are filled
		/// only by the constructor below, not by serialized assignment.
		/// </summary>
		[HideInInspector] public Image colorBg;
		[HideInInspector] public Image petItem;
		[HideInInspector] public Image star_Grp;
		[HideInInspector] public Image role_Ima;
		[HideInInspector] public Image roleItem;
		[HideInInspector] public Image vIP_Icon;
		[HideInInspector] public Image dungeonItem;
		[HideInInspector] public Image petIcon_Ima;
		[HideInInspector] public Image roleItemLv_Grp;
		[HideInInspector] public Image lvBg;
		[HideInInspector] public Image kuang;
		[HideInInspector] public Image headPhoto;
		[HideInInspector] public Image headBg;
		[HideInInspector] public Image rankIcon;
		[HideInInspector] public Image diwen;
		[HideInInspector] public Image di;
		[HideInInspector] public Image titleIcon;
		[HideInInspector] public Text pet_Lv_Txt;
		[HideInInspector] public Text qua_Txt;
		[HideInInspector] public Text dungeon_Txt;
		[HideInInspector] public Text star_Tm;
		[HideInInspector] public Text name_Txt;
		[HideInInspector] public Text title_Txt;
		[HideInInspector] public Text rankNum;
		[HideInInspector] public Text roleItemLv_Txt;
		[HideInInspector] public Text VIP_IconStar_TmT;

		/// <summary>
		/// Each path is relative to mTransform, which is read after the base constructor has run.
		/// Transform.Find returns null for a missing or renamed child, so the chained GetComponent
		/// call throws and construction fails. A child that exists but lacks the requested
		/// component leaves its field null instead.
		/// </summary>
		public RankCommonItemComponent(Transform transform):base(transform){
			colorBg = mTransform.Find("ColorBg").GetComponent<Image>();
			petItem = mTransform.Find("PetItem").GetComponent<Image>();
			star_Grp = mTransform.Find("RoleItem/Star_Grp").GetComponent<Image>();
			role_Ima = mTransform.Find("RoleItem/Role_Ima").GetComponent<Image>();
			roleItem = mTransform.Find("RoleItem").GetComponent<Image>();
			vIP_Icon = mTransform.Find("VIP_Icon").GetComponent<Image>();
			dungeonItem = mTransform.Find("DungeonItem").GetComponent<Image>();
			petIcon_Ima = mTransform.Find("PetItem/PetIcon_Ima").GetComponent<Image>();
			roleItemLv_Grp = mTransform.Find("RoleItem/RoleItemLv_Grp").GetComponent<Image>();
			lvBg = mTransform.Find("PetItem/LvBg").GetComponent<Image>();
			kuang = mTransform.Find("HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
			headPhoto = mTransform.Find("HeadBg/HeadPhoto").GetComponent<Image>();
			headBg = mTransform.Find("HeadBg").GetComponent<Image>();
			rankIcon = mTransform.Find("RankIcon").GetComponent<Image>();
			diwen = mTransform.Find("Diwen").GetComponent<Image>();
			di = mTransform.Find("Di").GetComponent<Image>();
			titleIcon = mTransform.Find("HeadBg/TitleIcon").GetComponent<Image>();
			pet_Lv_Txt = mTransform.Find("PetItem/LvBg/Pet_Lv_Txt").GetComponent<Text>();
			qua_Txt = mTransform.Find("RoleItem/Qua_Txt").GetComponent<Text>();
			dungeon_Txt = mTransform.Find("DungeonItem/Dungeon_Txt").GetComponent<Text>();
			// Star_Tm appears twice, under RoleItem/Star_Grp here and under VIP_Icon below. The
			// parent segment in each path keeps the two lookups apart.
			star_Tm = mTransform.Find("RoleItem/Star_Grp/Star_Tm").GetComponent<Text>();
			name_Txt = mTransform.Find("Name_Txt").GetComponent<Text>();
			title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
			rankNum = mTransform.Find("RankIcon/RankNum").GetComponent<Text>();
			roleItemLv_Txt = mTransform.Find("RoleItem/RoleItemLv_Grp/RoleItemLv_Txt").GetComponent<Text>();
            VIP_IconStar_TmT = mTransform.Find("VIP_Icon/Star_Tm").GetComponent<Text>();
		}
    }
}
