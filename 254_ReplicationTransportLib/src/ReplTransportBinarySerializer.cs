/*
 * Converts an object to a byte array and back with BinaryFormatter, through a MemoryStream that is
 * disposed after each call.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ReplicationTransportLib
{
    public static class ReplTransportBinarySerializer
    {
        //-----------------------------------
        public static Byte[] Serialize<T>(T obj)
                        where T : class
        {
            using (var memoryStream = new MemoryStream()) {
                IFormatter binaryFormatter = new BinaryFormatter();
                // The object's type must be marked serializable, or BinaryFormatter throws here.
                binaryFormatter.Serialize(memoryStream, obj);
                return memoryStream.ToArray();
            }
        }


        //-----------------------------------
        public static T Deserialize<T>(Byte[] data)
                        where T : class
        {
            using (var memoryStream = new MemoryStream(data)) {
                IFormatter binaryFormatter = new BinaryFormatter();
                var obj = binaryFormatter.Deserialize(memoryStream);
                // The as cast returns null when the stored object is not a T, rather than
                // throwing.
                return obj as T;
            }
        }
    }
}
