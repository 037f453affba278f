using System;
using System.IO;
using System.Text.RegularExpressions;

namespace ralraRex.MetaData.ExternReport
{
    /// <summary>
    /// Общие действия с внешними отчётами.
    /// </summary>
    public static class ReportUtils
    {
        /// <summary>Имя файла из текста: недопустимые в именах файлов знаки заменены на "_".</summary>
        public static string CleanUpReportExportFileName(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "report";
            char[] invalid = Path.GetInvalidFileNameChars();
            char[] chars = text.Trim().ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (Array.IndexOf(invalid, chars[i]) >= 0)
                    chars[i] = '_';
            }
            return new string(chars);
        }

        /// <summary>Имя сборки типа.</summary>
        public static string GetAssemblyName(Type type)
        {
            return type.Assembly.GetName().Name;
        }

        /// <summary>Имя типа со сборкой: "Тип, Сборка".</summary>
        public static string Concat(string assemblyName, string typeName)
        {
            return string.IsNullOrEmpty(assemblyName) ? typeName : string.Format("{0}, {1}", typeName, assemblyName);
        }

        /// <summary>Имя типа без версии, культуры и ключа сборки.</summary>
        public static string ClearStrongType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
                return typeName;
            return Regex.Replace(typeName, @",\s*(Version|Culture|PublicKeyToken)=[^,\]]*", string.Empty).Trim();
        }
    }
}
