// Stand-in for Anti-Cheat Toolkit's ObscuredString: the characters kept XOR-ed with a per-instance random key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredString : IEquatable<ObscuredString>
    {
        private char currentCryptoKey;
        private char[] hiddenValue;

        private ObscuredString(string value)
        {
            currentCryptoKey = (char)Random.Shared.Next(1, char.MaxValue);
            hiddenValue = value == null ? null : Crypt(value.ToCharArray(), currentCryptoKey);
        }

        private static char[] Crypt(char[] chars, char key)
        {
            char[] result = new char[chars.Length];
            for (int i = 0; i < chars.Length; i++)
            {
                result[i] = (char)(chars[i] ^ key);
            }
            return result;
        }

        public string GetDecrypted()
        {
            // No cheat check runs here. The toolkit's own type can compare the value against a
            // kept plain copy and tell its running cheating detector about a mismatch.
            return hiddenValue == null ? null : new string(Crypt(hiddenValue, currentCryptoKey));
        }

        public static implicit operator ObscuredString(string value)
        {
            return new ObscuredString(value);
        }

        public static implicit operator string(ObscuredString value)
        {
            return value.GetDecrypted();
        }

        public bool Equals(ObscuredString other)
        {
            return GetDecrypted() == other.GetDecrypted();
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredString other && Equals(other);
        }

        public override int GetHashCode()
        {
            string value = GetDecrypted();
            return value == null ? 0 : value.GetHashCode();
        }

        public override string ToString()
        {
            return GetDecrypted();
        }
    }
}
