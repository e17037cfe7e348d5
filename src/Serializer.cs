using UnityEngine;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class Serializer
{
    public static string ObjectToStringSerialize(object obj)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(ms, obj);

            ms.Flush();
            ms.Position = 0;

            return Convert.ToBase64String(ms.ToArray());
        }
    }

    public static byte[] ObjectToByteArraySerialize(object obj)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(ms, obj);

            ms.Flush();
            ms.Position = 0;

            return ms.ToArray();
        }
    }

    public static T Deserialize<T>(string xmlText)
    {
        if (xmlText == null || xmlText == string.Empty)
            return default(T);

        T obj;

        using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(xmlText)))
        {
            BinaryFormatter bf = new BinaryFormatter();
            ms.Seek(0, SeekOrigin.Begin);

            obj = (T)bf.Deserialize(ms);
        }

        return obj;
    }

    public static T Deserialize<T>(byte[] byteData)
    {
        using (MemoryStream ms = new MemoryStream(byteData))
        {
            BinaryFormatter bf = new BinaryFormatter();
            ms.Seek(0, SeekOrigin.Begin);

            return (T)bf.Deserialize(ms);
        }
    }
}
