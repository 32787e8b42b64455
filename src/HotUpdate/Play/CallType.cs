/*
 * Integer call-type keys for CallData's dictionary, matched against the config's Type. The values
 * skip 8 to 10, so the limited-time type is 11.
 */
namespace HotUpdate.Play
{
    public class CallType
    {
        public const int None = -1;
        public const int CallActor = 0;
        public const int CallEquip = 1;
        public const int CallPet = 2;
        public const int CallCard = 3;
        public const int CallRune = 4;
        public const int CallRing = 5;
        public const int CallEncounter = 6;
        public const int CallNecklace = 7;
        public const int CallLimitTime = 11;
    }
}
