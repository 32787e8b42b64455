/*
 * Renders one prize cell in the mail popup's reward list. When the list hands it a CommonItemData,
 * it sets the count text, loads a quality-frame background and an item icon through the open
 * MailWindow, shows an overlay once the prize is received, and picks at most one quality label.
 * Initialize must run before SetData, because SetData writes into the child references that
 * Initialize caches. Tapping the icon opens the shared item tip for the item's id.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ItemMailElement: LoopScrollCellItemDelegate
    {
        public Image bgImg;
        public S3Button prizeImg;
        public Text prizeNum;
        public Image menban;
        private Text quaTxt;
        private Text actor_Qua;
        
        private MailWindow win;
        private CommonItemData itemData;
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            
            bgImg = transform.Find("prizeBg").GetComponent<Image>();
            prizeImg = transform.Find("prize_Img").GetComponent<S3Button>();
            prizeNum = transform.Find("prizeNum_tex").GetComponent<Text>();
            menban = transform.Find("prizeMenban_Img").GetComponent<Image>();
            // Resolved once per cell. If no MailWindow is showing at that moment, win stays null
            // and every later texture load is skipped by the null-conditional calls.
            win = Singleton<WindowManager>.Ins.GetShowed<MailWindow>();
            prizeImg.OnClickEvent = OpenCurr;
            quaTxt = transform.Find("QuaTxt").GetComponent<Text>();
            actor_Qua = transform.Find("Actor_Qua").GetComponent<Text>();
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            itemData = data as CommonItemData;
            InitCom();
        }

        void InitCom()
        {
            prizeNum.text = itemData.GetNumStr();
            win?.LoadTex2d(UIAssetDefine.AtLoadCommon+UIConfigure.GetQuaSquareImg(ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemData.Id).quality) ,bgImg,null,false);
            win?.LoadTex2d(UIAssetDefine.AtLoadItem+ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemData.Id).icon,prizeImg.image,null,false);
            if ( itemData.IsReceived)
            {
                GameObjectUtil.SetActive(menban.gameObject, true);
            }
            else
            {
                GameObjectUtil.SetActive(menban.gameObject, false);
            }
            GameObjectUtil.SetActive(quaTxt, false);
            GameObjectUtil.SetActive(actor_Qua, false);
            // Actor and card items show only the actor quality text and return early, so the
            // JieLevel branch below never applies to them.
            if (itemData.ItemBaseDB.itemType == ItemType.AddActorItem || itemData.ItemBaseDB.itemType == ItemType.Card)
            {
                GameObjectUtil.SetActive(quaTxt, false);
                GameObjectUtil.SetActive(actor_Qua, true);
                actor_Qua.text = UIConfigure.GetSpriteByQua(itemData.ItemBaseDB.quality);
                return;
            }

            // Other items show the numbered quality text only when JieLevel is non-empty; when
            // neither case matches, both labels stay hidden.
            if (!string.IsNullOrEmpty(itemData.JieLevel))
            {
                GameObjectUtil.SetActive(quaTxt, true);
                GameObjectUtil.SetActive(actor_Qua, false);
                quaTxt.text = UIConfigure.NumToSprite(itemData.JieLevel,  itemData.ItemBaseDB.quality);
                return;
            }
            
               
            GameObjectUtil.SetActive(quaTxt, false);
        }

        void OpenCurr()
        {
            TipsUtils.OpenCommonItemPop(itemData.Id,null);
        }
    }
}
