/*
 * Renders one prize icon inside a mailbox row's nested list, as created by MailBoxItem. On SetData
 * it writes the count, loads the quality frame and item icon through the open MailWindow when the
 * item's base row exists, and shows an overlay once received. It then picks a quality label by
 * item type: actor and card items get the actor quality text, pet items get the numbered text from
 * their pet's jieLevel, and other items show neither. Tapping the icon opens the shared item tip.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MailPrizeItem:LoopScrollCellItemDelegate
    {
        public Image bgImg;
        public Image prizeImg;
        public Text prizeNum;
        public Image menban;
        public S3Button prizebut;
        private Text quaTxt;
        private Text actor_Qua;
        
        private MailWindow win;
        CommonItemData mailPrize;
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            bgImg = transform.Find("BaseTu_img").GetComponent<Image>();
            prizeImg = transform.Find("prize_img").GetComponent<Image>();
            prizebut = transform.Find("prize_img").GetComponent<S3Button>();
            prizeNum = transform.Find("prizeNum_tex").GetComponent<Text>();
            menban = transform.Find("Menban_Img").GetComponent<Image>();
            quaTxt = transform.Find("QuaTxt").GetComponent<Text>();
            actor_Qua = transform.Find("Actor_Qua").GetComponent<Text>();
            // Looked up once. With no MailWindow showing, win is null and the texture loads below
            // are skipped.
            win = Singleton<WindowManager>.Ins.GetShowed<MailWindow>();
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            mailPrize= data as CommonItemData;
            InitCom();
        }

        void InitCom()
        {
            prizeNum.text = mailPrize.GetNumStr();
            // A missing base row only logs an error; the count and overlay are still set.
            var itemBase = ManagedSingleton<BagData>.Ins.GetItemBaseDB(mailPrize.Id);
            if (itemBase != null)
            {
                win?.LoadTex2d(UIAssetDefine.AtLoadCommon+UIConfigure.GetQuaSquareImg(itemBase.quality) ,bgImg,null,false);
                win?.LoadTex2d(UIAssetDefine.AtLoadItem+itemBase.icon ,prizeImg,null,false);
            }
            else
            {
                LogUtil.LogError($"找不到道具 id={mailPrize.Id}");
            }
            if (mailPrize.IsReceived)
            {
                GameObjectUtil.SetActive(menban.gameObject, true);
            }
            else
            {
                GameObjectUtil.SetActive(menban.gameObject, false);
            }
            // Rebound on every SetData. The handler reads mailPrize at click time, so it targets
            // the current data.
            prizebut.OnClickEvent = OpenCurr;

            ItemEntity itemEntity = new ItemEntity(mailPrize.Id);
            if (itemEntity == null)
            {
                GameObjectUtil.SetActive(quaTxt, false);
                GameObjectUtil.SetActive(actor_Qua, false);
                return;
            }
            if (itemEntity.itemBaseDB.itemType == ItemType.AddActorItem||itemEntity.itemBaseDB.itemType == ItemType.Card)
            {
                
                GameObjectUtil.SetActive(quaTxt, false);
                GameObjectUtil.SetActive(actor_Qua, true);
                actor_Qua.text = UIConfigure.GetSpriteByQua(itemEntity.itemBaseDB.quality);
                return;
            }

            if (itemEntity.itemBaseDB.itemType == ItemType.PetItem)
            {
                // Pet items are expected to have a PetUpgradeItemDB base row. Its petId selects
                // the PetDB whose jieLevel, together with the item's quality, builds the label.
                var petUpgradeItemDB = itemEntity.itemBaseDB as PetUpgradeItemDB;
                PetDB pet = DB.Get<PetDB>(petUpgradeItemDB.petId);
                // Without a pet row the method returns before changing either quality label.
                if (pet == null)
                {
                    return;
                }
                GameObjectUtil.SetActive(quaTxt, true);
                GameObjectUtil.SetActive(actor_Qua, false);
                quaTxt.text = UIConfigure.NumToSprite(pet.jieLevel,  itemEntity.itemBaseDB.quality);
                return;
            }
            GameObjectUtil.SetActive(quaTxt, false);
            GameObjectUtil.SetActive(actor_Qua, false);
        }

        void OpenCurr()
        {
            TipsUtils.OpenCommonItemPop(mailPrize.Id,null);
        }
    }
}
