using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LitJson;
using UnityEngine;

namespace Assets.Scripts.Util
{
    public static class FMUtil
    {
        /// <summary>
        /// Thousands separated by commas whatever the device culture: 1234567 gives "1,234,567".
        /// </summary>
        public static string FormatComma(int value)
        {
            return value.ToString("#,##0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A colour from 0..255 components, e.g. (0, 192, 255, 210).
        /// </summary>
        public static Color ColorPercentFromBinary(int r, int g, int b, int a)
        {
            return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }

        /// <summary>
        /// Appends every descendant of parent (not parent itself, inactive ones too) that has a
        /// component of componentType.
        /// </summary>
        public static void GetAllChilds(ref List<GameObject> result, GameObject parent, Type componentType)
        {
            foreach (Transform child in parent.transform)
            {
                foreach (Component component in child.gameObject.GetComponents<Component>())
                {
                    if (componentType.IsInstanceOfType(component))
                    {
                        result.Add(child.gameObject);
                        break;
                    }
                }
                GetAllChilds(ref result, child.gameObject, componentType);
            }
        }

        public static bool JsonDataContainsKey(JsonData data, string key)
        {
            return ClientUtil.JsonDataContainsKey(data, key);
        }

        /// <summary>
        /// data is null when the file does not exist.
        /// </summary>
        public static void ReadFile(string path, out byte[] data)
        {
            data = File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        public static void WriteFile(byte[] data, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
        }
    }
}
