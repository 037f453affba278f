using System;
using System.Xml;
using ralraRex.ImportExport.SpravkaExport.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.ImportExport.SpravkaExport.BusinessObjects
{
    /// <summary>
    /// Параметры экспорта (импорта) справочников в справочную систему: название, каталог и файл
    /// выгрузки, обработчик ("Тип, Сборка"), создаваемый по HANDLER.
    /// </summary>
    public class EXT_REF_EXPORT
    {
        private IExtRefExporter handlerInstance;
        private bool handlerCreated;

        public Guid ID_EXT_REF_EXPORT { get; set; }
        public string NAME { get; set; }
        public bool IS_IMPORT { get; set; }
        public string FOLDER { get; set; }
        public string FILENAME { get; set; }
        public string HANDLER { get; set; }

        /// <summary>
        /// Обработчик, созданный по HANDLER (один раз, до ResetHandler); без HANDLER или для
        /// импорта - null.
        /// </summary>
        public IExtRefExporter HandlerInstance
        {
            get
            {
                if (!handlerCreated)
                {
                    handlerCreated = true;
                    handlerInstance = !IS_IMPORT && !string.IsNullOrEmpty(HANDLER)
                        ? Utils.CreateInstance(HANDLER) as IExtRefExporter
                        : null;
                }
                return handlerInstance;
            }
        }

        /// <summary>
        /// HANDLER сменился: обработчик будет создан заново.
        /// </summary>
        public void ResetHandler()
        {
            handlerInstance = null;
            handlerCreated = false;
        }

        /// <summary>
        /// Загружает в обработчик его сохранённые настройки этой записи.
        /// </summary>
        public void InitHandler(IExtRefExporter exporter)
        {
            if (exporter != null && ID_EXT_REF_EXPORT != Guid.Empty)
                exporter.DeferredSettingsLoad(ID_EXT_REF_EXPORT);
        }

        /// <summary>
        /// Запоминает настроенный обработчик: его настройки сохраняются вместе со списком
        /// (EXT_REF_EXPORT_BL.SaveList).
        /// </summary>
        public void SaveHandler(IExtRefExporter exporter)
        {
            handlerInstance = exporter;
            handlerCreated = true;
        }

        public void ToXml(XmlNode root)
        {
            // Новой записи ключ даётся здесь, чтобы обработчик сохранил настройки под ним.
            if (ID_EXT_REF_EXPORT == Guid.Empty)
                ID_EXT_REF_EXPORT = Guid.NewGuid();
            Utils.AddNode(root, "ID_EXT_REF_EXPORT", ID_EXT_REF_EXPORT);
            Utils.AddNode(root, "NAME", NAME);
            Utils.AddNode(root, "IS_IMPORT", IS_IMPORT);
            Utils.AddNode(root, "FOLDER", FOLDER);
            Utils.AddNode(root, "FILENAME", FILENAME);
            Utils.AddNode(root, "HANDLER", HANDLER);
        }
    }
}
