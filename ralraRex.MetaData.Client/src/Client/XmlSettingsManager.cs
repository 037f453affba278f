/*
 * Reads and writes a settings object of type T as XML text through a
 * FileXmlSettingsRepositoryProvider, converting it with one DataContractSerializer built for T.
 * Load and Save each loop until they succeed or the supplied handler answers something other than
 * Retry. Any exception goes to the handler, with false for a load and true for a save, and the
 * handler's answer is returned. The manager keeps no state beyond the repository and the
 * serializer.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace ralraRex.MetaData.Client
{
    /// <summary>
    /// Настройки типа T в XML (DataContractSerializer: открытые свойства, словари) в хранилище;
    /// ошибки решает обработчик (повторить или закончить).
    /// </summary>
    public class XmlSettingsManager<T> where T : class
    {
        private readonly FileXmlSettingsRepositoryProvider repository;
        private readonly DataContractSerializer serializer = new DataContractSerializer(typeof(T));

        public XmlSettingsManager(FileXmlSettingsRepositoryProvider repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Читает настройки (нет сохранённых - null). OK - прочитано, иначе ответ обработчика ошибки.
        /// </summary>
        public DialogResult Load(out T settings, IXmlSettingsManagerExceptionHandler exceptionHandler)
        {
            // On Retry the whole step repeats, including the repository read, not just the
            // parsing.
            while (true)
            {
                try
                {
                    string xml = repository.Read();
                    // Null or empty stored text means no settings yet. The result is still OK with
                    // settings null, so callers must handle null.
                    if (string.IsNullOrEmpty(xml))
                        settings = null;
                    else
                    {
                        using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                            settings = (T)serializer.ReadObject(reader);
                    }
                    return DialogResult.OK;
                }
                catch (Exception ex)
                {
                    // The out parameter is set before calling the handler, so it is assigned on
                    // every return path, as C# requires.
                    settings = null;
                    DialogResult result = exceptionHandler.Handle(ex, false);
                    if (result != DialogResult.Retry)
                        return result;
                }
            }
        }

        /// <summary>Сохраняет настройки. OK - сохранено, иначе ответ обработчика ошибки.</summary>
        public DialogResult Save(T settings, IXmlSettingsManagerExceptionHandler exceptionHandler)
        {
            while (true)
            {
                try
                {
                    StringBuilder xml = new StringBuilder();
                    // The writer is disposed at the end of the using statement, which flushes it,
                    // so the builder holds the complete XML before the repository write.
                    using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { Indent = true }))
                        serializer.WriteObject(writer, settings);
                    repository.Write(xml.ToString());
                    return DialogResult.OK;
                }
                catch (Exception ex)
                {
                    DialogResult result = exceptionHandler.Handle(ex, true);
                    if (result != DialogResult.Retry)
                        return result;
                }
            }
        }
    }
}
