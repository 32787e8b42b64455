/*
 * Holds the widgets of one equipment hole row: an icon with its background, an add marker, a lock
 * image and left and right texts. The constructor resolves them by child path, and GetItemHeight
 * reports the row's current rect height.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {

    public class EquipHoleInfo {

        public GameObject self;
        public Image icon;
        public GameObject iconBgGo;
        public GameObject addGo;
        public GameObject lockGo;
        public Text leftTxt;
        public Text rightTxt;
        
        
        private ContentSizeFitter rightSizeFitter;

        private RectTransform selfRect;
        private RectTransform rightTxtRect;
        
        /// <summary>
        /// Right_txt is looked up three times to get its Text, ContentSizeFitter and RectTransform,
        /// and every named child path must exist under t.
        /// </summary>
        public EquipHoleInfo(Transform t) {
            self = t.gameObject;
            icon = t.Find("IconBg/Icon").GetComponent<Image>();
            iconBgGo = t.Find("IconBg").gameObject;
            addGo = t.Find("IconBg/Add").gameObject;
            lockGo = t.Find("Lock_img").gameObject;
            leftTxt = t.Find("Left_txt").GetComponent<Text>();
            rightTxt = t.Find("Right_txt").GetComponent<Text>();
            rightSizeFitter = t.Find("Right_txt").GetComponent<ContentSizeFitter>();
            selfRect = self.GetComponent<RectTransform>();
            rightTxtRect = t.Find("Right_txt").GetComponent<RectTransform>();
        }
        
        
        public void SetData(ItemEntity data, int holeIdx, NewEquipTipWindow win, bool isLock = true, bool isOther = false) {
            
        }

        /// <summary>
        /// Reads the height from the RectTransform cached in the constructor, so it reflects the
        /// row's layout at the moment of the call.
        /// </summary>
        public float GetItemHeight() {
            return selfRect.rect.height;
        }
    }

}
