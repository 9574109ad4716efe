/*
 * Round-trips serializable objects through bytes with BinaryFormatter on a MemoryStream;
 * ByteArrayToObject reverses ObjectToByteArray when given the same type.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class ByteConverter
{

    public ByteConverter()

    {
    }

    // Convert an object to a byte array
    public static byte[] ObjectToByteArray(object obj)
    {
        // A null object gives null, not an empty array.
        if (obj == null)
            return null;
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, obj);

        return ms.ToArray();

    }

    // Convert a byte array to an Object
    public static T ByteArrayToObject<T>(byte[] arrBytes)
    {
        MemoryStream memStream = new MemoryStream();
        BinaryFormatter binForm = new BinaryFormatter();
        memStream.Write(arrBytes, 0, arrBytes.Length);
        // Rewind after writing, since Deserialize reads from the current position.
        memStream.Seek(0, SeekOrigin.Begin);
        T obj = (T)binForm.Deserialize(memStream);

        return obj;

    }
}
