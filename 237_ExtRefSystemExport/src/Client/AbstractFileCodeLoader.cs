/*
 * Adds a source file and code page to the base loader, persisting both as FILENAME and CODEPAGE
 * nodes and exposing a file settings control. Setting CodePage resolves the matching Encoding, so
 * loading settings through the property also prepares the encoding that subclasses read.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ExtRefSystemExport.BusinessObjects;
using ExtRefSystemExport.Client.Loaders;
using System.Text;

namespace ExtRefSystemExport.Client
{
    /// <summary>
    /// Абстрактный класс представляющий зарузчик импорта из файла
    /// </summary>
    public abstract class AbstractFileCodeLoader : AbstractCodeLoader
    {
        protected String fileName;
        protected Int32 codePage;
        /// <summary>
        /// Stays null until a nonzero code page is assigned through CodePage.
        /// </summary>
        protected Encoding encoding = null;

        /// <summary>
        /// Полное имя файла
        /// </summary>
        public virtual String FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// Кодировка входного файла
        /// </summary>
        public virtual Encoding Encoding
        {
            get { return encoding; }
        }

        public virtual Int32 CodePage
        {
            get { return codePage; }
            set 
            { 
                codePage = value;
                
                // A zero code page leaves Encoding as it was: null if no nonzero page was set
                // earlier.
                if (codePage != 0)
                    encoding = Encoding.GetEncoding(codePage);
            }
        }

        public override IImporterSettingsControl SettingsControl
        {
            get
            {
                // Each read creates a new control instance.
                return new ucImportFileSettings();
            }
        }

        public override void LoadSettings(XmlNode root)
        {
            FileName = Utils.GetString(root, "FILENAME");
            CodePage = Utils.GetInt(root, "CODEPAGE");
        }

        public override void SaveSettings(XmlNode root)
        {
            Utils.AddNode(root, "FILENAME", FileName);
            Utils.AddNode(root, "CODEPAGE", (long)CodePage);
        }

        protected AbstractFileCodeLoader(DictType type, Guid idExtRefSystem, ImporterType importerType) 
            : base(type, idExtRefSystem, importerType) {}

        public override string SettingsToString
        {
            get
            {
                // A null or empty file name is shown as not set; the code page is formatted
                // through EncodingDescription.
                return String.Format("Файл: {0}\r\nКодировка: {1}",String.IsNullOrEmpty(fileName)?"Не задан":fileName,new EncodingDescription(CodePage));
            }
        }
    }
}
