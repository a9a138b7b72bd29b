// Stand-in for Anti-Cheat Toolkit's ObscuredDouble: the double's bit pattern kept XOR-ed with a per-instance random key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredDouble : IEquatable<ObscuredDouble>
    {
        private long currentCryptoKey;
        private long hiddenValue;

        private ObscuredDouble(double value)
        {
            currentCryptoKey = Random.Shared.NextInt64(1, long.MaxValue);
            hiddenValue = BitConverter.DoubleToInt64Bits(value) ^ currentCryptoKey;
        }

        public double GetDecrypted()
        {
            // Decrypting here checks nothing. The toolkit's own type can compare the value against
            // a kept plain copy and report a mismatch to its running cheating detector.
            return BitConverter.Int64BitsToDouble(hiddenValue ^ currentCryptoKey);
        }

        public static implicit operator ObscuredDouble(double value)
        {
            return new ObscuredDouble(value);
        }

        public static implicit operator double(ObscuredDouble value)
        {
            return value.GetDecrypted();
        }

        public static implicit operator ObscuredDouble(ObscuredInt value)
        {
            return new ObscuredDouble(value.GetDecrypted());
        }

        public bool Equals(ObscuredDouble other)
        {
            return GetDecrypted().Equals(other.GetDecrypted());
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredDouble other && Equals(other);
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
