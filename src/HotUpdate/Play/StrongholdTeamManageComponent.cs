/*
 * Binds the team management panel. It has a top title, an attack section with one AttackTeamItem
 * and a garrison label. The AttackTeamItem holds a background, a Group with an add button, and a
 * setting button with its label. Below these are a GroupList whose Viewport holds Content, and a
 * bottom container with the close button. All lookups happen once in the constructor against fixed
 * paths under mTransform, so renaming a prefab node breaks construction.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.UIExtern;
using UnityEngine.EventSystems;

namespace HotUpdate.Play
{
    public class StrongholdTeamManageComponent : ComponentBase
    {   
        [HideInInspector] public S3Button settingBtn;
        [HideInInspector] public S3Button closeBtn;
        /// <summary>
        /// addIma, AddBtnAddImaI and AddBtnAddImaI1 are read from the same path, so all three are
        /// the same Image. A change made through one is seen through the others.
        /// </summary>
        [HideInInspector] public UnityEngine.UI.Image addIma;
        [HideInInspector] public UnityEngine.UI.Image viewport;
        [HideInInspector] public UnityEngine.UI.Image botContainer;
        [HideInInspector] public UnityEngine.UI.Image AttackTeamItemBgI;
        [HideInInspector] public UnityEngine.UI.Image AddBtnAddImaI;
        [HideInInspector] public UnityEngine.UI.Image AddBtnAddImaI1;
        [HideInInspector] public UnityEngine.UI.Text titleTxt;
        [HideInInspector] public UnityEngine.UI.Text attackTxt;
        [HideInInspector] public UnityEngine.UI.Text txt;
        [HideInInspector] public UnityEngine.UI.Text garrisonTxt;
        [HideInInspector] public GameObject attackTeamItem;
        [HideInInspector] public GameObject group;
        [HideInInspector] public GameObject groupList;
        [HideInInspector] public GameObject content;

        public StrongholdTeamManageComponent(Transform transform): base (transform)
        {
            // SettingBtn's label is the txt field. The close button is a child of BotContainer, so
            // hiding botContainer's object also hides closeBtn.
            settingBtn = mTransform.Find("Container/AttackTeamItem/SettingBtn").GetComponent<S3Button>();
            closeBtn = mTransform.Find("BotContainer/CloseBtn").GetComponent<S3Button>();
            addIma = mTransform.Find("Container/AttackTeamItem/Group/Actor/AddBtn/AddIma").GetComponent<UnityEngine.UI.Image>();
            viewport = mTransform.Find("Container/GroupList/Viewport").GetComponent<UnityEngine.UI.Image>();
            botContainer = mTransform.Find("BotContainer").GetComponent<UnityEngine.UI.Image>();
            AttackTeamItemBgI = mTransform.Find("Container/AttackTeamItem/Bg").GetComponent<UnityEngine.UI.Image>();
            AddBtnAddImaI = mTransform.Find("Container/AttackTeamItem/Group/Actor/AddBtn/AddIma").GetComponent<UnityEngine.UI.Image>();
            AddBtnAddImaI1 = mTransform.Find("Container/AttackTeamItem/Group/Actor/AddBtn/AddIma").GetComponent<UnityEngine.UI.Image>();
            titleTxt = mTransform.Find("TopContainer/TitleTxt").GetComponent<UnityEngine.UI.Text>();
            attackTxt = mTransform.Find("Container/AttackTxt").GetComponent<UnityEngine.UI.Text>();
            txt = mTransform.Find("Container/AttackTeamItem/SettingBtn/Txt").GetComponent<UnityEngine.UI.Text>();
            garrisonTxt = mTransform.Find("Container/GarrisonTxt").GetComponent<UnityEngine.UI.Text>();
            // attackTeamItem is the ancestor of settingBtn, group and the add images, and content
            // lies inside groupList. Deactivating those objects hides everything bound beneath
            // them.
            attackTeamItem = mTransform.Find("Container/AttackTeamItem").gameObject;
            group = mTransform.Find("Container/AttackTeamItem/Group").gameObject;
            groupList = mTransform.Find("Container/GroupList").gameObject;
            content = mTransform.Find("Container/GroupList/Viewport/Content").gameObject;  	
        }
    }
}
