// Stand-in for CodeStage Anti-Cheat Toolkit (ObscuredTypes): ObscuredInt, kept as a plain int with its conversions.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt : System.IEquatable<ObscuredInt>
    {
        /// <summary>
        /// The toolkit stores this encrypted with a random key; nothing here is hidden.
        /// </summary>
        private readonly int value;

        private ObscuredInt(int value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.value; }

        public bool Equals(ObscuredInt other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredInt o && Equals(o); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }
}
