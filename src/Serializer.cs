/*
 * Converts objects to BinaryFormatter bytes, optionally as Base64 text, and back. A round trip
 * needs the matching overload pair and the exact target type.
 */
using UnityEngine;
using System;
using System.IO;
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

            // ToArray copies the whole buffer regardless of Position.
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

    public static T Deserialize<T>(string base64Text)
    {
        // Null or empty text yields default(T) rather than an exception; the byte-array overload
        // has no such check.
        if (base64Text == null || base64Text == string.Empty)
            return default(T);

        using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64Text)))
        {
            BinaryFormatter bf = new BinaryFormatter();
            ms.Seek(0, SeekOrigin.Begin);

            // The cast throws InvalidCastException if the stored object is not a T.
            return (T)bf.Deserialize(ms);
        }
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
