/*
 * Contracts for records read from a ByteBuf and for data sets loaded from raw bytes.
 */
namespace HotUpdate
{
    public interface IDB
    {
        int Read(ByteBuf buf);
    }

    public interface IDBS
    {
        void Dispose();
        void SetSource(byte[] bytes);

        bool Ready { get; }
        bool AnalyseAtUse { get; }
    }
}
