/*
 * Builds replication file exchangers from a type name given as text. It trims version details from
 * the name, falls back to loading the named assembly when the type is not found directly, and
 * wraps any failure in one descriptive exception.
 */
using System;
using System.IO;
using System.Reflection;

namespace ReplicationShared
{
    public class ReplicationFileExchangeFactory
    {
        private static string ClearStrongType(string type)
        {
            if (!String.IsNullOrEmpty(type))
            {
                string[] sub = type.Split(',');
                if (sub.Length > 2)
                    type = string.Format("{0}, {1}", sub[0], sub[1]);
            }
            return type;
        }

        public static IReplicationFileExchange Create(string className)
        {
            if (className == null)
                throw new NullReferenceException("className");

            if (String.IsNullOrEmpty(className))
                throw new ArgumentException("className");

            string type = ClearStrongType(className);

            IReplicationFileExchange reader = null;
            try
            {
                Type classType = Type.GetType(type);
                if (classType == null)
                {
                    var allInfo = type.Split(',');
                    if (allInfo.Length == 2)
                    {
                        // The assembly part may be a file path; only its bare name is loaded, so
                        // lib\Foo.dll loads Foo.
                        var path = allInfo[1].Trim();
                        string dllName = Path.GetFileNameWithoutExtension(path);
                        Assembly myAssembly = Assembly.Load(dllName);
                        classType = myAssembly.GetType(allInfo[0].Trim());
                    }
                }
                reader = (IReplicationFileExchange)Activator.CreateInstance(classType);
            }
            catch (Exception e)
            {
                // Any failure ends here, including a type that stays unresolved or a class that
                // does not implement the interface; only the inner message is kept, not the
                // exception itself.
                throw new Exception(string.Format("Не найден тип, указанный в поле CLASS_NAME ({0}).\n" 
                    + "Или тип не соответствует интерфейсу IReplicationFileExchange\n" 
                    + "Обмен дополнительными файлами произведен не будет\n\n{1}", className, e.Message));
            }

            return reader;
        }
    }
}
