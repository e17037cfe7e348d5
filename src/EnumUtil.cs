using System;

namespace Assets.Scripts.Util
{
    public static class EnumUtil<T>
    {
        /// <summary>
        /// The enum member named by value (a GameObject name, a JSON string); an unknown name throws.
        /// </summary>
        public static T Parse(string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }
    }
}
