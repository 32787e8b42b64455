/*
 * Holds one pill type's eaten count along with its cost item id and cost amount.
 */
namespace HotUpdate.Play
{
    public class RacePill
    {
        public int type;
        public int count;
        public int CostId;
        public int CostNum;

        public RacePill(int Type, int Count)
        {
            type = Type;
            count = Count;
        }
    }
}
