// Stand-in for Unity: Hash128, a 128-bit hash shown as 32 hex digits.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public struct Hash128 : IEquatable<Hash128>
    {
        private readonly ulong u64_0;
        private readonly ulong u64_1;

        public Hash128(ulong u64_0, ulong u64_1)
        {
            this.u64_0 = u64_0;
            this.u64_1 = u64_1;
        }

        public static Hash128 Compute(string data)
        {
            // MD5 of the UTF-8 bytes here; Unity's Compute uses its own hash, so the values
            // differ.
            var b = MD5.HashData(Encoding.UTF8.GetBytes(data));
            return new Hash128(BitConverter.ToUInt64(b, 0), BitConverter.ToUInt64(b, 8));
        }

        public override string ToString() => u64_0.ToString("x16") + u64_1.ToString("x16");

        public bool Equals(Hash128 other) => u64_0 == other.u64_0 && u64_1 == other.u64_1;
        public override bool Equals(object obj) => obj is Hash128 h && Equals(h);
        public override int GetHashCode() => (u64_0 ^ u64_1).GetHashCode();
        public static bool operator ==(Hash128 a, Hash128 b) => a.Equals(b);
        public static bool operator !=(Hash128 a, Hash128 b) => !a.Equals(b);
    }
}
