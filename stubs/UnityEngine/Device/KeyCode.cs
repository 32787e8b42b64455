// Stand-in for Unity: KeyCode (the keys the programs ask about).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32
    }
}
