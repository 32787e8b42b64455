/*
 * CommonItemData with an extra HasGet flag. The copy constructor copies only the base fields, so
 * HasGet starts false.
 */
namespace HotUpdate.Play
{
    public class RewardItemData : CommonItemData
    {
        public bool HasGet { get; set; }

        public RewardItemData() { }
        public RewardItemData(CommonItemData data) : base(data) { }
    }
}
