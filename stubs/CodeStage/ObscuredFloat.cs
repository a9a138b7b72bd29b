// Stand-in for Anti-Cheat Toolkit's ObscuredFloat: the float's bit pattern kept XOR-ed with a per-instance random key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// ToString is not overridden here, so it gives the struct's type name rather than the number,
    /// unlike the Anti-Cheat Toolkit's ObscuredFloat.
    /// </summary>
    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        private int currentCryptoKey;
        private int hiddenValue;

        private ObscuredFloat(float value)
        {
            currentCryptoKey = Random.Shared.Next(1, int.MaxValue);
            hiddenValue = BitConverter.SingleToInt32Bits(value) ^ currentCryptoKey;
        }

        public float GetDecrypted()
        {
            return BitConverter.Int32BitsToSingle(hiddenValue ^ currentCryptoKey);
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat value)
        {
            return value.GetDecrypted();
        }

        public bool Equals(ObscuredFloat other)
        {
            return GetDecrypted().Equals(other.GetDecrypted());
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredFloat other && Equals(other);
        }

        public override int GetHashCode()
        {
            return GetDecrypted().GetHashCode();
        }
    }
}
