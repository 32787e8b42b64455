/*
 * Read-only purchase record holding a type, an id and an Rmb amount, all set once in the
 * constructor.
 */
namespace HotUpdate.Play
{
    public class BuyData
    {
        public int Type { get; private set; }
        public int Id { get; private set; }
        public int Rmb { get; private set; }
        public BuyData(int type, int id, int rmb)
        {
            Type = type;
            Id = id;
            Rmb = rmb;
        }
    }
}
