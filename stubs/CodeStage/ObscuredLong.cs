// Stand-in for Anti-Cheat Toolkit's ObscuredLong: a long kept XOR-ed with a per-instance random key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Neither increment nor decrement is defined here, unlike the Anti-Cheat Toolkit's
    /// ObscuredLong, which defines both.
    /// </summary>
    [Serializable]
    public struct ObscuredLong : IEquatable<ObscuredLong>
    {
        private long currentCryptoKey;
        private long hiddenValue;

        private ObscuredLong(long value)
        {
            currentCryptoKey = Random.Shared.NextInt64(1, long.MaxValue);
            hiddenValue = value ^ currentCryptoKey;
        }

        public long GetDecrypted()
        {
            return hiddenValue ^ currentCryptoKey;
        }

        public static implicit operator ObscuredLong(long value)
        {
            return new ObscuredLong(value);
        }

        public static implicit operator long(ObscuredLong value)
        {
            return value.GetDecrypted();
        }

        public bool Equals(ObscuredLong other)
        {
            return GetDecrypted() == other.GetDecrypted();
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredLong other && Equals(other);
        }

        public override int GetHashCode()
        {
            return GetDecrypted().GetHashCode();
        }

        public override string ToString()
        {
            return GetDecrypted().ToString();
        }
    }
}
