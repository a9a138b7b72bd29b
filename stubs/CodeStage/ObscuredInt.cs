// Stand-in for Anti-Cheat Toolkit's ObscuredInt: an int kept XOR-ed with a per-instance random key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        private int currentCryptoKey;
        private int hiddenValue;

        private ObscuredInt(int value)
        {
            currentCryptoKey = Random.Shared.Next(1, int.MaxValue);
            hiddenValue = value ^ currentCryptoKey;
        }

        public int GetDecrypted()
        {
            return hiddenValue ^ currentCryptoKey;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.GetDecrypted();
        }

        /// <summary>
        /// Only increment is defined here, while the Anti-Cheat Toolkit's ObscuredInt also defines
        /// decrement and arithmetic operators.
        /// </summary>
        public static ObscuredInt operator ++(ObscuredInt input)
        {
            return new ObscuredInt(input.GetDecrypted() + 1);
        }

        public bool Equals(ObscuredInt other)
        {
            return GetDecrypted() == other.GetDecrypted();
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredInt other && Equals(other);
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
