/*
 * Uses reflection to find types assignable to a base type and to emit C# interface source for
 * them. The GetLoadedTypes overloads gather assemblies from a directory or from the current
 * application domain, and both pass them to the array overload, which lists the matching types as
 * text. GenerateForAssemblies picks the assemblies that hold at least one match and hands each one
 * to GenerateForAssembly. That method builds text for every matching type with GenerateForType
 * and, when given an existing directory, also writes one file per type.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using ralraRex.Interfaces;

namespace ralraRex.Common
{
    /// <summary>
    /// Генератор интерфейсов для типов Biz 
    /// </summary>
    public class InterfaceGenerator
    {
        public InterfaceGenerator()
        {
        }

        /// <summary>
        /// Gets the assemblies from Utils.GetDirAssemblies for the given path, then filters them
        /// like the other overloads.
        /// </summary>
        public string GetLoadedTypes(Type baseType, string path)
        {
            return GetLoadedTypes(baseType, Utils.GetDirAssemblies(path));
        }

        /// <summary>
        /// Все загруженные в текущий домен типы
        /// </summary>
        /// <returns></returns>
        public string GetLoadedTypes(Type baseType)
        {
            // Only assemblies already loaded into the current domain are scanned, so types in
            // assemblies not yet loaded are not listed.
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            return GetLoadedTypes(baseType, assemblies);
        }

        public string GetLoadedTypes(Type baseType, Assembly[] assemblies)
        {
            string loadedTypes = "";
            foreach (Assembly assembly in assemblies)
            {
                Type[] types = assembly.GetTypes();
                foreach (Type type in types)
                {
                    if (baseType.IsAssignableFrom(type))
                    {
                        // Each match adds one line of the form "FullName, AssemblyName". baseType
                        // itself also matches when a scanned assembly declares it, because
                        // IsAssignableFrom is true for the same type.
                        loadedTypes += type.FullName + ", " + assembly.GetName().Name + "\n";
                    }
                }
            }
            return loadedTypes;
        }

        public string GenerateForAssemblies(Assembly[] assemblies, Type baseType, string outputDir)
        {
            string generatedInterface = "";
            foreach (Assembly assembly in assemblies)
            {
                Type[] types = assembly.GetTypes();
                foreach (Type type in types)
                {
                    if (baseType.IsAssignableFrom(type))
                    {
                        generatedInterface += GenerateForAssembly(assembly, baseType, outputDir);
                        // The break stops at the first match, since GenerateForAssembly already
                        // walks every type of that assembly. Without it, the assembly's text would
                        // repeat once per matching type.
                        break;
                    }
                }
            }
            return generatedInterface;
        }

        public string GenerateForAssembly(Assembly assembly, Type baseType, string outputDir)
        {
            // A null or missing directory turns off file output, and the method then only returns
            // the joined interface text.
            bool writeFiles = outputDir != null && Directory.Exists(outputDir);
            string generatedInterface = "";
            Type[] types = assembly.GetTypes();
            foreach (Type type in types)
            {
                if (baseType.IsAssignableFrom(type))
                {
                    string interfaceText = GenerateForType(type);
                    generatedInterface += interfaceText;
                    if (writeFiles)
                    {
                        // File.CreateText replaces any existing file of that name; for example,
                        // type Order gives IOrder.cs.
                        string path = outputDir + @"\I" + type.Name + ".cs";
                        using (StreamWriter sw = File.CreateText(path))
                        {
                            // The file wraps the text in the namespace "<assembly
                            // name>.Interfaces" with the using needed for IServerPluginBase; the
                            // returned string has no such wrapper.
                            sw.WriteLine("using ralraRex.Interfaces;");
                            sw.WriteLine("namespace " + assembly.GetName().Name+".Interfaces");
                            sw.WriteLine("{");
                            sw.Write(interfaceText);
                            sw.WriteLine("}");
                        }
                    }
                }
            }
            return generatedInterface;
        }

        public string GenerateForType(Type type)
        {
            StringBuilder sb = new StringBuilder("\tpublic interface I");
            sb.Append(type.Name);
            sb.Append(" : IServerPluginBase");
            sb.Append("\n\t{\n");
            // DeclaredOnly keeps inherited members out, so only what this type declares itself
            // appears. For example, a read-only int property Count becomes "System.Int32
            // Count{get;}".
            PropertyInfo[] propertis = type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo mi in propertis)
            {
                sb.Append("\t\t");
                sb.Append(mi.PropertyType.FullName);
                sb.Append(" ");
                sb.Append(mi.Name);
                sb.Append("{");
                if (mi.CanRead)
                {
                    sb.Append("get;");
                }
                if (mi.CanWrite)
                {
                    sb.Append("set;");
                }
                sb.Append("}\n");
            }
            // GetMethods also returns property accessors such as get_X and set_X, so special-name
            // methods are skipped here.
            MethodInfo[] methodInfos = type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
            foreach (MethodInfo mi in methodInfos)
            {
                if (mi.IsSpecialName)
                {
                    continue;
                }
                sb.Append("\t\t");
                // typeof(void).FullName is System.Void, which C# does not accept as a return type,
                // so the keyword is written instead.
                if (mi.ReturnType == typeof(void))
                {
                    sb.Append("void");
                }
                else
                {
                    sb.Append(mi.ReturnType.FullName);
                }
                sb.Append(" ");
                sb.Append(mi.Name);
                sb.Append(" (");
                ParameterInfo[] parameters = mi.GetParameters();
                string comma = "";
                // Parameters are joined with a bare comma, so void Run(string a, int b) yields
                // "void Run (System.String a,System.Int32 b);".
                foreach (ParameterInfo parameter in parameters)
                {
                    sb.Append(comma);
                    sb.Append(parameter.ParameterType.FullName);
                    sb.Append(" ");
                    sb.Append(parameter.Name);
                    comma = ",";
                }
                sb.Append(");\n");
            }
            sb.Append("\t}\n");
            return sb.ToString();
        }
    }
}
