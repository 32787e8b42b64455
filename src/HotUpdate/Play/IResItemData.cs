/*
 * Read-only contract exposing an item's display data and counts, a long power value and an isEmpty
 * flag.
 */
namespace HotUpdate.Play
{
    public interface IResItemData
    {
        string iconPath { get; }
        int quality { get; }
        int star { get; }
        int count { get; }
        string itemName { get; }
        int itemId { get; }

        string typeName { get; }

        bool isEmpty { get; }

        long power { get; }
    }
}
