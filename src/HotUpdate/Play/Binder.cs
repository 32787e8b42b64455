/*
 * Bone or binding-point name strings kept as constants. Some constants share a string, so looking
 * up different constants can resolve to the same name.
 */
namespace HotUpdate.Play
{
    public static class Binder
    {

        public const string WEAPON_R = "BIP001 PROP1";
        public const string WEAPON_L = "BIP001 PROP2";
        public const string WING = "BP_CHIBANG";
        public const string CLOAK = "BP_PIFENG";
        public const string MOUNT = "BP_QICHENG";
        public const string BODY = "BP_SPINE";
        public const string TITLE = "BP_UI";
        public const string HEAD = "BP_HEAD";
        public const string CAST = "BP_STEP";
        /// <summary>
        /// FLY_START and FLY_START1 repeat the strings of WEAPON_L and WEAPON_R, and ORIGIN repeats
        /// CAST. HUOMIAO is mixed case, so any case-sensitive match needs the exact form.
        /// </summary>
        public const string FLY_START = "BIP001 PROP2";
        public const string FLY_START1 = "BIP001 PROP1";
        public const string ORIGIN = "BP_STEP";
        public const string BUFF = "BP_BUFF";
        public const string HUOMIAO = "BP_Huomiao";

        public const string L_HAND = "BP_L_HAND";
        public const string R_HAND = "BP_R_HAND";

        public const string L_FOOT = "BP_L_FOOT";
        public const string R_FOOT = "BP_R_FOOT";
    }
}
