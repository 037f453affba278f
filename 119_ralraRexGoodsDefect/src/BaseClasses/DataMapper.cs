/*
 * Keeps a dictionary from object field names to data field names and stores it in an XML settings
 * file: a root XML element holding ITEM elements, each with OBJECT_FIELD and DATA_FIELD.
 * Subclasses read and write their own settings under that same root through LoadSettings and
 * SaveSettings. EditSettings hands the mapper to a settings form, shows it, and then reloads from
 * SettingsFileName so that what the form wrote takes effect. The form's SettingsSaved is passed on
 * as this mapper's own event. Lookups work both ways: by key through the dictionary, and by value
 * through a scan.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using ralraRex.MetaData.Core;
using System.IO;

namespace ralraRex.GoodsDefect.BaseClasses
{
    /// <summary>
    /// Класс для настройки соответствия полей загружаемого файла и информации в документе
    /// </summary>
    public abstract class DataMapper
    {
        #region Fields
        /// <summary>
        /// Holds the path last loaded or saved. It is empty after Load was given a file that does
        /// not exist.
        /// </summary>
        private string settingsFileName;
        private Dictionary<string, string> mapping = new Dictionary<string, string>();
        private ObjectLoader loader;
        private DataMapperForm settingsForm;
        #endregion

        #region Abstract methods
        /// <summary>
        /// Загрузить специфичные настройки.
        /// </summary>
        /// <param name="root">XML-узел сохраненных настроек</param>
        public abstract void LoadSettings(XmlNode root);

        /// <summary>
        /// Сохранить специфичные настройки.
        /// </summary>
        /// <param name="root">XML-упзел, к котрому нужно добавить настройки</param>
        public abstract void SaveSettings(XmlNode root);
        #endregion

        #region Properties
        public string SettingsFileName
        {
            get { return settingsFileName; }
        }

        public ObjectLoader Loader
        {
            get { return loader; }
        }
        
        public Dictionary<string, string> Mapping
        {
            get { return mapping; }
        }
        #endregion

        public DataMapper(ObjectLoader loader, DataMapperForm form)
        {
            this.loader = loader;
            this.settingsForm = form;
        }

        /// <summary>
        /// Clears the mapping before anything else. A missing file therefore leaves an empty
        /// mapping and an empty SettingsFileName, not the old entries.
        /// </summary>
        public virtual void Load(string fileName)
        {
            mapping.Clear();
            this.settingsFileName = fileName;
            if (!File.Exists(settingsFileName))
            {
                settingsFileName = String.Empty;
                return;
            }

            // Загрузка файла настроек
            
            XmlDocument doc = new XmlDocument();
            doc.Load(settingsFileName);
            
            
            if (doc != null)
            {
                // The file needs a root element named XML. Without one, root is null and the next
                // line throws NullReferenceException.
                XmlNode root = doc.SelectSingleNode("/XML");
               
                XmlNodeList nodes = root.SelectNodes("ITEM");
                foreach (XmlNode node in nodes)
                {
                    string objectField = Utils.GetString(node, "OBJECT_FIELD");
                    string dataField = Utils.GetString(node, "DATA_FIELD");
                    // Items whose object field is empty or only whitespace are skipped. A repeated
                    // object field makes Dictionary.Add throw ArgumentException, which leaves the
                    // mapping partly filled and LoadSettings never called.
                    if (objectField != null && !String.IsNullOrEmpty(objectField.Trim()))
                    {
                        mapping.Add(objectField, dataField);
                    }
                }

                // The subclass reads its own settings only after all mapping items are loaded.
                LoadSettings(root);
            }
        }

        /// <summary>
        /// Writes the mapping items first and then lets the subclass append under the same root.
        /// SettingsFileName changes only after doc.Save succeeds.
        /// </summary>
        public virtual void Save(string fileName)
        {
            // Сохранение файла настроек
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AddNode("XML");
            foreach (KeyValuePair<string, string> kvp in mapping)
            {
                XmlNode node = root.AddNode("ITEM");
                node.AddNode("OBJECT_FIELD", kvp.Key);
                node.AddNode("DATA_FIELD", kvp.Value);
            }
            SaveSettings(root);
            doc.Save(fileName);
            this.settingsFileName = fileName;
        }

        public virtual void EditSettings()
        {
            if (settingsForm != null)
            {
                settingsForm.SettingsSaved += OnSettingsSaved;

                this.settingsForm.Init(this);
                this.settingsForm.ShowForm();

                // Reloads after the form closes, so the mapping reflects the file the form saved.
                // If no file was ever loaded, the empty name fails File.Exists and the mapping is
                // cleared.
                Load(SettingsFileName);
            }
        }

        public event EventHandler SettingsSaved;

        /// <summary>
        /// Re-raises the event with this mapper as sender, so subscribers get the mapper and not
        /// the form.
        /// </summary>
        protected virtual void OnSettingsSaved(object sender, EventArgs e)
        {
            if (this.SettingsSaved != null)
            {
                this.SettingsSaved(this, e);
            }
        }

        /// <summary>
        /// Получить значение в поле данных по имени поля объекта
        /// </summary>
        public virtual string GetDataField(string objectField)
        {
            string objfield = Utils.GetString(objectField);
            if (mapping.ContainsKey(objfield))
                return mapping[objfield];
            // An unmapped field yields an empty string, not null.
            return String.Empty;
        }

        /// <summary>
        /// Получить значение в поле объекта по имени поля данных
        /// </summary>
        public virtual string GetObjectField(string dataField)
        {
            // Scans linearly. If several object fields map to the same data field, the first one
            // in dictionary enumeration order wins.
            foreach (KeyValuePair<string, string> kvp in mapping)
            {
                if (kvp.Value == dataField)
                    return kvp.Key;
            }

            return String.Empty;
        }

        /// <summary>
        /// Конвертация строки из одной кодировки в другую
        /// </summary>
        public virtual string ConvertString(string s, Encoding sourceEncoding, Encoding destEncoding)
        {
            if (s == null)
                return null;
            // Only the source falls back to Encoding.Default; destEncoding must not be null.
            if (sourceEncoding == null)
                sourceEncoding = Encoding.Default;
            // Reinterprets the text: the string is encoded with one code page and its bytes are
            // decoded with the other. This turns text that was read with the wrong code page into
            // the right characters.
            byte[] buff = sourceEncoding.GetBytes(s);
            return destEncoding.GetString(buff);
        }

    }
}
