/*
 * Shows a card for an unlocked feature, filled from the TbAccount row that matches id. Its button
 * publishes a Destroy ShowData rather than destroying the object itself. id must be set before
 * Start, because ShowPanel reads it there. Awake's lookups replace whatever was assigned to
 * btnClose and icon.
 */
using DG.Tweening;
using TMPro;
using cfg;
using game;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using Image = UnityEngine.UI.Image;

public class FeaturesUnlock : MonoBehaviour
    {
        public Button btnClose;
        public int id;
        public Image icon;

        TMP_Text text_name;

        void Awake()
        {
            text_name = transform.Find("bg_info/text_info").GetComponent<TMP_Text>();
            btnClose = transform.Find("reward/btn_receive/btn_green").GetComponent<Button>();
            icon = transform.Find("icon").GetComponent<Image>();
        }

        void Start()
        {
            btnClose.onClick.AddListener(OnClickClose); //关闭
            
            ShowPanel();
        }


        private void ShowPanel()
        {
            // An unknown id gives null, and the card then closes at once instead of showing empty.
            var account = GContext.container.Resolve<Tables>().TbAccount.GetOrDefault(id);
            if (account != null)
            {
                text_name.text = LocalizationMgr.GetText(account.Title_l10n_key);
                var uiService = GContext.container.Resolve<IUIService>();
                uiService.SetImageSprite(icon,account.Img, BasePanel.PanelName);
            }
            else
            {
                OnClickClose();
            }
           
        }
        
        
        
        void OnClickClose()
        {
            GContext.Publish(new ShowData(RewardType.Destroy));
        }
    }
