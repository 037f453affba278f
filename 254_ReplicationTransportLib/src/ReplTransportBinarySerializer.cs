/*
 * Turns a reference object into bytes with BinaryFormatter and back again. On the way back, a
 * binder checks every type named in the bytes against a set built from the requested type T, so
 * only T and the types reachable through its serialized fields can be built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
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
                binaryFormatter.Serialize(memoryStream, obj);
                // ToArray copies the whole buffer no matter where the stream position is.
                return memoryStream.ToArray();
            }
        }


        //-----------------------------------
        public static T Deserialize<T>(Byte[] data)
                        where T : class
        {
            using (var memoryStream = new MemoryStream(data)) {
                // The binder is built from T on each call, so each target type gets its own set of
                // allowed types.
                IFormatter binaryFormatter = new BinaryFormatter { Binder = new MessageTypesBinder(typeof(T)) };
                var obj = binaryFormatter.Deserialize(memoryStream);
                // If the root object is an allowed type other than T, such as one of T's field
                // types, the cast gives null instead of throwing.
                return obj as T;
            }
        }


        //-----------------------------------
        // Admits only the types a message of the given type holds: that type and, deep, the declared
        // types of its serialized fields; any other type in the bytes is refused before it is built.
        private sealed class MessageTypesBinder : SerializationBinder
        {
            private readonly HashSet<Type> types = new HashSet<Type>();

            public MessageTypesBinder(Type messageType)
            {
                Add(messageType);
            }

            private void Add(Type type)
            {
                // A false result from HashSet.Add means the type was already visited, which ends
                // the recursion on self-referencing types.
                if (type == null || !types.Add(type))
                    return;
                if (type.HasElementType)
                    Add(type.GetElementType());
                foreach (var argument in type.GetGenericArguments())
                    Add(argument);
                // Only serializable types add field types; for example Foo[] adds Foo through its
                // element type even though the array itself is the entry point.
                if (type.IsSerializable)
                    foreach (FieldInfo field in FormatterServices.GetSerializableMembers(type))
                        Add(field.FieldType);
            }

            public override Type BindToType(String assemblyName, String typeName)
            {
                // Only the simple assembly names are compared, so a version or public-key
                // difference in the stream still binds.
                string assembly = new AssemblyName(assemblyName).Name;
                foreach (var type in types)
                    if (type.FullName == typeName && type.Assembly.GetName().Name == assembly)
                        return type;
                throw new SerializationException(String.Format("Тип {0} не входит в сообщение", typeName));
            }
        }
    }
}
