// Stand-in for Anti-Cheat Toolkit's ObscuredString (not rebuilt: holds the value plainly).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public sealed class ObscuredString
    {
        private string value;

        public static implicit operator ObscuredString(string value)
        {
            return value == null ? null : new ObscuredString { value = value };
        }

        public static implicit operator string(ObscuredString value)
        {
            return ReferenceEquals(value, null) ? null : value.value;
        }

        /// <summary>
        /// Equals is not overridden here, unlike in ACTk, so only == and != compare the text.
        /// </summary>
        public static bool operator ==(ObscuredString a, ObscuredString b)
        {
            return (string)a == (string)b;
        }

        public static bool operator !=(ObscuredString a, ObscuredString b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return value;
        }
    }
}
