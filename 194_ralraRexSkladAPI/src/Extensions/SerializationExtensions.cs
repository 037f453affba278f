/*
 * Compresses objects into GZip-wrapped DataContractSerializer bytes, reads them back, and builds
 * simple XML lists.
 */
using ralraRex.MetaData.Core;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Xml;

namespace ralraRex.SkladAPI.Extensions
{
    public static class SerializationExtensions
    {
        public static byte[] ToGZipBytes(this object obj)
        {
            using (var ms = new MemoryStream())
            {
                // The GZip stream must be disposed before ms.ToArray is called, so the compressed
                // trailer is flushed into the memory stream.
                using (var zipStream = new GZipStream(ms, CompressionMode.Compress))
                {
                    // Uses the runtime type of obj, so reading the bytes back needs a T whose
                    // contract matches that type.
                    var ser = new DataContractSerializer(obj.GetType());
                    ser.WriteObject(zipStream, obj);
                }
                return ms.ToArray();
            }
        }
        public static T FromGZipBytesOrCreate<T>(this byte[] data) where T : new()
        {
            // A null or zero-length array gives a fresh T instead of a decompression error.
            if(data == null || data.Length == 0)
            {
                return new T();
            }
            return data.FromGZipBytes<T>();
        }
        public static T FromGZipBytes<T>(this byte[] data)
        {
            using (var memStream = new MemoryStream(data))
            using (var zipStream = new GZipStream(memStream, CompressionMode.Decompress))
            {
                var ser = new DataContractSerializer(typeof(T));
                return (T)ser.ReadObject(zipStream);
            }
        }

        public static string ToXml<T>(this List<T> list, string tagName)
        {
            var document = new XmlDocument();
            var root = document.AddNode("XML");
            // Each item becomes a tagName child of an XML root holding item.ToString(). A null
            // item throws NullReferenceException.
            list.ForEach(item => root.AddNode(tagName, item.ToString()));
            return document.InnerXml;
        }
    }
}
