/*
 * Offers to link the player's account to Google, Facebook or Sign in with Apple, and grants one
 * configured item for each provider linked successfully. Awake looks up the widgets by path. Start
 * loads the reward item and disables every provider button, then SetMaterial re-enables only the
 * providers the SDK's account info does not list as linked. A provider handler awaits the link
 * through IUserService and, on success, marks it in PlayFab user data, locks its button and grants
 * the reward. The delete button signs out and exits the game.
 */
using game;
using GameCore;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using asap.core;
using cfg;
using Newtonsoft.Json;
using tysdk;

    public class BindAccountPopupPanel : MonoBehaviour
    {
        /// <summary>
        /// Resolved in Awake and used by the three link handlers.
        /// </summary>
        private IUserService userService;
        
        /// <summary>
        /// btn_close is the mask behind the dialog and btn_close1 is the close button; both call
        /// OnClose.
        /// </summary>
        private Button btn_close;
        private Button btn_close1;
        
        public Button btn_facebookbtn;
        public GameObject btn_facebookrewardPanel;
        public TMP_Text btn_facebookrewardText;
        public Image btn_facebookp_icon;
        
        public Button btn_googlebtn;
        public GameObject btn_googlerewardPanel;
        public TMP_Text btn_googlerewardText;
        public Image btn_googlep_icon;

        public Button btn_applebtn;
        public GameObject btn_applerewardPanel;
        public TMP_Text btn_applerewardText;
        public Image btn_applep_icon;

        /// <summary>
        /// Not looked up in Awake, so it must already be assigned before Start adds its click
        /// listener.
        /// </summary>
        public Button btn_delete;

        /// <summary>
        /// Item id from the global AccountLinkReward setting; itemData is the matching item and
        /// count that every provider's reward shows and grants.
        /// </summary>
        private int rewardID;
        private ItemData itemData;
        
        private void Awake()
        {
            userService = GContext.container.Resolve<IUserService>();
            btn_close1 = transform.Find("btn_close").GetComponent<Button>();
            btn_close = transform.Find("mask").GetComponent<Button>();
            
            // The public widget fields are overwritten here by the path lookups, so values set on
            // them before Awake do not survive.
            btn_googlebtn = transform.Find("root/layout/btn_google/btn_green").GetComponent<Button>();
            btn_googlerewardPanel = transform.Find("root/layout/btn_google/btn_green/Ani_Container/reward").gameObject;
            btn_googlerewardText = transform.Find("root/layout/btn_google/btn_green/Ani_Container/reward/p_text_num").GetComponent<TMP_Text>();
            btn_googlep_icon = transform.Find("root/layout/btn_google/btn_green/Ani_Container/reward/p_icon").GetComponent<Image>();  
            
            btn_facebookbtn = transform.Find("root/layout/btn_facebook/btn_green").GetComponent<Button>();
            btn_facebookrewardPanel = transform.Find("root/layout/btn_facebook/btn_green/Ani_Container/reward").gameObject;
            btn_facebookrewardText = transform.Find("root/layout/btn_facebook/btn_green/Ani_Container/reward/p_text_num").GetComponent<TMP_Text>();
            btn_facebookp_icon = transform.Find("root/layout/btn_facebook/btn_green/Ani_Container/reward/p_icon").GetComponent<Image>();  
            
            btn_applebtn = transform.Find("root/layout/btn_apple/btn_green").GetComponent<Button>();
            btn_applerewardPanel = transform.Find("root/layout/btn_apple/btn_green/Ani_Container/reward").gameObject;
            btn_applerewardText = transform.Find("root/layout/btn_apple/btn_green/Ani_Container/reward/p_text_num").GetComponent<TMP_Text>();
            btn_applep_icon = transform.Find("root/layout/btn_apple/btn_green/Ani_Container/reward/p_icon").GetComponent<Image>();  

            // The Google row is forced visible and the Apple row hidden; the Apple button still
            // gets its listener and state in Start and SetMaterial.
            var googleObject = transform.Find("root/layout/btn_google");
            if (googleObject != null)
            {
                googleObject.gameObject.SetActive(true);
            }
            var appleObject = transform.Find("root/layout/btn_apple");
            if (appleObject != null)
            {
                appleObject.gameObject.SetActive(false);
            }
        }
        
        private void Start()
        {
            // These must be set before SetMaterial runs, because it reads itemData.id and
            // itemData.count.
            rewardID = GContext.container.Resolve<Tables>().TbGlobalConfig.AccountLinkReward;
            itemData = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(rewardID);
            btn_close.onClick.AddListener(OnClose);
            btn_close1.onClick.AddListener(OnClose);
            
            // Every provider starts disabled with its reward hidden, and SetMaterial then enables
            // the unlinked ones, so nothing is clickable before the link state is checked.
            btn_facebookbtn.interactable = false;
            btn_facebookrewardPanel.SetActive(false);
            btn_facebookbtn.onClick.AddListener(OnBtnFacebook);
            
            btn_googlebtn.interactable = false;
            btn_googlerewardPanel.SetActive(false);                             
            btn_googlebtn.onClick.AddListener(OnBtnGoogle);
            
            btn_applebtn.interactable = false;
            btn_applerewardPanel.SetActive(false);
            btn_applebtn.onClick.AddListener(OnBtnApple);
            
            btn_delete.onClick.AddListener(OnBtnDelete);

            SetMaterial();
        }
        
        private void SetMaterial()
        {
            var isLinkGoogle = false;
            var isLinkFacebook = false;
            var isLinkApple = false;
            // Without account info every flag stays false, so all three providers are offered with
            // their reward.
            if (TYSdkFacade.TYAccountInfo != null)
            {
                isLinkGoogle = TYSdkFacade.TYAccountInfo.linkedAccout.Contains(EAccoutType.Google);
                isLinkFacebook = TYSdkFacade.TYAccountInfo.linkedAccout.Contains(EAccoutType.Facebook);
                isLinkApple = TYSdkFacade.TYAccountInfo.linkedAccout.Contains(EAccoutType.SignInWithApple);
            }
            // The item table entry supplies the icon shown beside the reward count, and the same
            // item is shown for each provider.
            var item = GContext.container.Resolve<Tables>().TbItem.GetOrDefault(itemData.id);
            var uiService = GContext.container.Resolve<IUIService>();
            if (!isLinkGoogle)
            {
                btn_googlerewardText.text = itemData.count.ToString();
                uiService.SetImageSprite(btn_googlep_icon, item.Icon, BasePanel.PanelName);
            } 
            
            if (!isLinkFacebook)
            {
                btn_facebookrewardText.text = itemData.count.ToString();
                uiService.SetImageSprite(btn_facebookp_icon, item.Icon, BasePanel.PanelName);
            }
            if (!isLinkApple)
            {
                btn_applerewardText.text = itemData.count.ToString();
                uiService.SetImageSprite(btn_applep_icon, item.Icon, BasePanel.PanelName);
            }
            
            // Example: with only Google linked, the Google button is disabled and its reward
            // hidden, while Facebook and Apple stay clickable with their rewards shown.
            btn_googlebtn.interactable = !isLinkGoogle;
            btn_facebookbtn.interactable = !isLinkFacebook;
            btn_applebtn.interactable = !isLinkApple;
            btn_googlerewardPanel.SetActive(!isLinkGoogle);
            btn_facebookrewardPanel.SetActive(!isLinkFacebook);
            btn_applerewardPanel.SetActive(!isLinkApple);
        }

        /// <summary>
        /// On a false result nothing changes, so the button stays enabled for another attempt.
        /// </summary>
        private async void OnBtnGoogle()
        {
            var ret = await userService.LinkAccount(EAccoutType.Google);
            if (ret)
            {
                // Stores "1" under the provider's enum name as a PlayFab user data key, then
                // disables the button and grants the reward; Facebook and Apple follow the same
                // steps.
                PlayFabMgr.Instance.UpdateUserDataValue(EAccoutType.Google.ToString(),"1");
                btn_googlebtn.interactable = false;
                btn_googlerewardPanel.SetActive(false);           
                GetReward();
            }
        }
        
        private async void OnBtnFacebook()
        {
            var ret = await userService.LinkAccount(EAccoutType.Facebook);
            if (ret)
            {
                PlayFabMgr.Instance.UpdateUserDataValue(EAccoutType.Facebook.ToString(),"1");
                btn_facebookbtn.interactable = false;
                btn_facebookrewardPanel.SetActive(false);
                GetReward();
            }
        }
        
        private async void OnBtnApple()
        {
            var ret = await userService.LinkAccount(EAccoutType.SignInWithApple);
            if (ret)
            {
                PlayFabMgr.Instance.UpdateUserDataValue(EAccoutType.SignInWithApple.ToString(),"1");
                btn_applebtn.interactable = false;
                btn_applerewardPanel.SetActive(false);
                GetReward();
            }
        }
        
        private void OnBtnDelete()
        {
            TYSdkFacade.Instance.Signout();
            RootCtx.ExitGame();
        }
        
        private void GetReward()
        {
            // Every successful link calls this once, so the same itemData is granted again for
            // each provider linked; two ShowData events follow, the first carrying the item and
            // the second empty.
            GContext.container.Resolve<PlayerItemData>().AddItem(itemData);
            GContext.Publish(new ShowData(itemData));
            GContext.Publish(new ShowData());
            GContext.container.Resolve<PlayerShopData>().GetSKUs();
        }

        /// <summary>
        /// Virtual so a derived panel can change how it closes; both close buttons route here.
        /// </summary>
        protected virtual void OnClose()
        { 
            UIManager.Instance.DestroyUI(UITypes.BindAccountPopupPanel);
        }
    }
