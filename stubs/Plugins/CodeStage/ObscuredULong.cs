// Stand-in for CodeStage Anti-Cheat Toolkit (ObscuredTypes): ObscuredULong, kept as a plain ulong with its conversions.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredULong : System.IEquatable<ObscuredULong>
    {
        /// <summary>
        /// The toolkit stores this encrypted with a random key; nothing here is hidden.
        /// </summary>
        private readonly ulong value;

        private ObscuredULong(ulong value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredULong(ulong value) { return new ObscuredULong(value); }
        public static implicit operator ulong(ObscuredULong value) { return value.value; }

        public bool Equals(ObscuredULong other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredULong o && Equals(o); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }
}
