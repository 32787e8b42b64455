/*
 * Renders one recycled bag slot in a SuperScrollView loop list and opens the item tip popup when
 * the slot is clicked. Initialize binds the widgets once, and SetData runs each time the slot is
 * given a new ItemEntity. Draw then loads the icon and quality art through the owning view and
 * sets the quality text, count and hD image.
 */
using UnityEngine;
using UnityEngine.UI;
using Google.Protobuf.Collections;
using SuperScrollView;

namespace HotUpdate.Play
{
  public class BagPropItem : LoopListViewItem2Delegate
  {
    //物品
    public ItemEntity Item;
    UI.BaseView win;
    public BagPropItemComponent component;
    public BagPropItem(UI.BaseView window):base()
    {
      win = window;
    }

    public override void Initialize(Transform transform)
    {
      base.Initialize(transform);
      component = new BagPropItemComponent(transform);
      component.prizeIcon.OnClickEvent = OnClickBtn;
    }
    public override void OnClear()
    {
      base.OnClear();
    }
    /// <summary>
    /// Null data leaves the slot unchanged. The All group is re-enabled first because recycled
    /// slots may have been hidden by an earlier placeholder. An itemId of -1 marks an empty
    /// placeholder: the group stays hidden and Draw is skipped.
    /// </summary>
    public override void SetData(object data)
    {
      base.SetData(data);
      if (data != null)
      {
        Item = data as ItemEntity;
        GameObjectUtil.SetActive(component.all , true);
        if (Item.itemId == -1)
        {
          GameObjectUtil.SetActive(component.all , false);
          return;
        }
        Draw();
      }
    }
    /// <summary>
    /// When MagicWeaponData has compose info for this item, its id is stored as CurComposeTargetId
    /// before BagPropTipPop opens on the PopUI root with the item.
    /// </summary>
    private void OnClickBtn()
    {
      if (Item.itemId != -1)
      {
        if (ManagedSingleton<MagicWeaponData>.Ins.GetComposeInfo(Item.itemId) != null)
        {
          ManagedSingleton<MagicWeaponData>.Ins.CurComposeTargetId = Item.itemId;
        }
        AOT.Singleton<WindowManager>.Ins.Open<BagPropTipPop>(UIRootType.PopUI, new BagPropTipPop.Data
        {
          itemData = Item,
        });
      }
    }
    /// <summary>
    /// Draw needs Item.itemBaseDB, because the icon and quality square paths are built from its
    /// icon and quality.
    /// </summary>
    private void Draw()
    {
      //设置图片
      win.LoadTex2d(UIAssetDefine.AtLoadItem + Item.itemBaseDB.icon, component.prizeIcon.GetComponent<UnityEngine.UI.Image>());
      win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(Item.itemBaseDB.quality), component.quaBg.GetComponent<Image>());

      //设置星级
      GameObjectUtil.SetActive(component.actor_Qua.gameObject , Item.itemBaseDB.itemType == ItemType.AddActorItem);
      if (Item == null)
      {
        GameObjectUtil.SetActive(component.quaTxt , false);
        GameObjectUtil.SetActive(component.actor_Qua , false);
        return;
      }
      else if (Item.itemBaseDB.itemType == ItemType.AddActorItem ||
               Item.itemBaseDB.itemType == ItemType.Card)//卡牌碎片图片
      {
        GameObjectUtil.SetActive(component.quaTxt , false);
        GameObjectUtil.SetActive(component.actor_Qua , true);
        component.actor_Qua.text=UIConfigure.GetSpriteByQua(Item.itemBaseDB.quality);
      }
      else if (Item.itemBaseDB.itemType == ItemType.PetItem)
      {
        // For pet items, the base record is cast to PetUpgradeItemDB to find the pet. If that pet
        // is missing from DB, the method returns here, so the count and hD image are not updated.
        PetDB petDB=DB.Get<PetDB>((this.Item.itemBaseDB as PetUpgradeItemDB).petId);
        if (petDB==null)
        {
          return;
        }
        GameObjectUtil.SetActive(component.quaTxt , true);
        GameObjectUtil.SetActive(component.actor_Qua , false);
        component.quaTxt.text = UIConfigure.NumToSprite(petDB.jieLevel,Item.itemBaseDB.quality);
      }
      else
      {
        GameObjectUtil.SetActive(component.quaTxt , false);
      }

      //设置数量
      component.prizeNum.text = Item.count.ToString();

      // hD is shown only when both GetIsTrueHD for the item type and IsBoxCanUse for this item
      // return true.
      GameObjectUtil.SetActive(component.hD, ManagedSingleton<BagData>.Ins.GetIsTrueHD(Item.itemType) && ManagedSingleton<BagData>.Ins.IsBoxCanUse(Item));
    }
  }
}
