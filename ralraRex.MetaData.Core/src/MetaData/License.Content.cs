/*
 * Reads license details on demand from the license's own XML text. The text from ToXmlString is
 * parsed once into a cached document. Each property then finds the first element with its name
 * anywhere in that document and converts its text: Date for dates, Flag for yes/no values, and
 * Modules for the repeated Module elements. Nothing is stored per property, so every read queries
 * the document again and each module list is a new list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Сведения лицензии из её XML: элементы с именами свойств, модули - элементы Module.
    /// </summary>
    public partial class License
    {
        /// <summary>
        /// Not kept by binary serialization; after such a copy is read back the field is null, and
        /// the document is parsed again on first use.
        /// </summary>
        [NonSerialized]
        private XmlDocument document;

        private XmlDocument Document
        {
            get
            {
                if (document == null)
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, the parser fetches no external DTDs or entities named in
                    // the license text.
                    doc.XmlResolver = null;
                    doc.LoadXml(ToXmlString());
                    document = doc;
                }
                return document;
            }
        }

        private string Text(string name)
        {
            // The "//" path finds the element at any depth. When the name occurs more than once,
            // the first in document order wins; a missing element gives null.
            XmlNode node = Document.DocumentElement.SelectSingleNode("//" + name);
            return node == null ? null : node.InnerText.Trim();
        }

        private DateTime Date(string name)
        {
            string text = Text(name);
            DateTime value;
            // Missing or empty text gives DateTime.MinValue, the same result as text that neither
            // culture can parse.
            if (string.IsNullOrEmpty(text))
                return DateTime.MinValue;
            // Invariant culture is tried first and ru-RU second, so text in either culture's date
            // form is read.
            if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out value)
                || DateTime.TryParse(text, CultureInfo.GetCultureInfo("ru-RU"), DateTimeStyles.None, out value))
                return value;
            return DateTime.MinValue;
        }

        private bool Flag(string name)
        {
            string text = Text(name);
            // Only "1" or "true" in any letter case count as set; a missing element, "0", "yes" or
            // any other text gives false.
            return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
        }

        public string LicenseNumber
        {
            get { return Text("LicenseNumber"); }
        }

        /// <summary>Кто выдал лицензию.</summary>
        public string LicenseGenerator
        {
            get { return Text("LicenseGenerator"); }
        }

        /// <summary>Версия программы в лицензии.</summary>
        public string Version
        {
            get { return Text("Version"); }
        }

        /// <summary>Владелец лицензии (организация).</summary>
        public string CustomerOwner
        {
            get { return Text("CustomerOwner"); }
        }

        public string CustomerInn
        {
            get { return Text("CustomerInn"); }
        }

        public DateTime ValidFrom
        {
            get { return Date("ValidFrom"); }
        }

        /// <summary>Лицензия действует до; DateTime.MinValue - бессрочно.</summary>
        public DateTime ValidTo
        {
            get { return Date("ValidTo"); }
        }

        /// <summary>Дата окончания лицензионной поддержки (обновлений).</summary>
        public DateTime SupportExpireDate
        {
            get { return Date("SupportExpireDate"); }
        }

        /// <summary>Отметка лицензии о проверке подписи (только сведения; подпись проверяется всегда).</summary>
        public bool IgnoreSignature
        {
            get { return Flag("IgnoreSignature"); }
        }

        public bool InstanceCountCheck
        {
            get { return Flag("InstanceCountCheck"); }
        }

        public int InstanceCount
        {
            get
            {
                int count;
                // Missing or non-integer text gives 0.
                return int.TryParse(Text("InstanceCount"), out count) ? count : 0;
            }
        }

        /// <summary>Сетевая лицензия (обмен между аптеками сети).</summary>
        public bool IsNetwork
        {
            get { return Flag("IsNetwork"); }
        }

        /// <summary>Корпоративная лицензия.</summary>
        public bool Corporate
        {
            get { return Flag("Corporate"); }
        }

        /// <summary>
        /// Collects the text of every Module element that names a value of T. Names match
        /// case-sensitively, and Enum.TryParse also accepts numeric text. A repeat is kept once, in
        /// first-seen order, and an unknown name is skipped. That is how LicensedModules and
        /// ProgramModules read the same elements while each keeps only what its own enum knows.
        /// </summary>
        private List<T> Modules<T>() where T : struct
        {
            List<T> list = new List<T>();
            foreach (XmlNode node in Document.DocumentElement.SelectNodes("//Module"))
            {
                T module;
                if (Enum.TryParse(node.InnerText.Trim(), false, out module) && !list.Contains(module))
                    list.Add(module);
            }
            return list;
        }

        /// <summary>Модули, которые даёт лицензия.</summary>
        public List<ralraRex.MetaData.LicensedModules> LicensedModules
        {
            get { return Modules<ralraRex.MetaData.LicensedModules>(); }
        }

        /// <summary>Части программы, которые даёт лицензия.</summary>
        public List<LicensedProgramModules> ProgramModules
        {
            get { return Modules<LicensedProgramModules>(); }
        }
    }
}
