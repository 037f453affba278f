using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace ralraRex.MetaData.Extensions
{
    /// <summary>
    /// Расширения для объектов.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Полная копия объекта (со всеми вложенными объектами) через двоичную сериализацию;
        /// объект и всё, на что он ссылается, должны быть [Serializable]. null - null.
        /// </summary>
        public static T DeepBinaryClone<T>(this T source)
        {
            if (ReferenceEquals(source, null))
                return source;
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
