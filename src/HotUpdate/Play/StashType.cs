/*
 * def takes the implicit 0, so a default StashType is def; the other members are pinned from Bag 1
 * to Auction 14.
 */
namespace HotUpdate.Play
{
    public enum StashType
    {
        def,
        Bag = 1,
        Depot = 2,
        ShareDepot = 3,
        RoleEquip = 4,
        Showed = 5,
        ChatFace = 6,
        DrugWindow = 7,
        DrugWindow2 = 8,
        ChatShow = 9,
        EquipStone = 10,
        EquipBag = 11,
        PetEquipBag = 12,
        PetEquipWear = 13,
        Auction = 14,
    }
}
