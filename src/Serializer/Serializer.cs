/*
 * Turns an object graph into bytes and back with BinaryFormatter, using a fresh in-memory stream
 * each way, so the two methods undo each other for serializable types.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Jotter.Serializer
{
    class Serializer
    {
        public static byte[] ObjectToByteArray(object Obj)
        {
            MemoryStream output = new MemoryStream();
            new BinaryFormatter().Serialize(output, Obj);
            return output.ToArray();
        }
        public static object ByteArrayToObject(byte[] Data)
        {
            return new BinaryFormatter().Deserialize(new MemoryStream(Data));
        }
    }
}
