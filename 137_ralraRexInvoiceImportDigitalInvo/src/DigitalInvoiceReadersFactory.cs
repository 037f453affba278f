/*
 * Turns an import provider name into a ready IDigitalInvoiceReader. It scans the reader types from
 * DigitalInvoiceReaderProvider.LoadTypeMap and compares each type's
 * DigitalInvoiceReaderNameAttribute name with the requested name, ignoring case. The first
 * matching type is constructed by reflection, with the ImportArgs as its single constructor
 * argument. Every failure ends in an exception rather than a null result: an empty name, a
 * constructor that fails, or no matching type.
 */
using System;
using System.Collections.Generic;

using ralraRex.DigitalInvoice;
using ralraRex.Common.DigitalInvoice;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Common.Exceptions;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    public class DigitalInvoiceReadersFactory
    {
        /// <summary>
        /// Public entry point. It packs the provider name and the optional settings path into an
        /// ImportArgs, so reader constructors receive one object.
        /// </summary>
        public static IDigitalInvoiceReader GetDigitalInvoiceReader(string importProvider, string xmlSettingsFilePath = null)
        {
            ImportArgs importArgs = new ImportArgs { ImportProvider = importProvider, XmlSettingsPath = xmlSettingsFilePath };
            return GetDigitalInvoiceReader(importArgs);
        }

        private static IDigitalInvoiceReader GetDigitalInvoiceReader(ImportArgs importArgs)
        {
            // Checked before the type map is loaded, so a blank name fails at once with its own
            // message.
            if (string.IsNullOrEmpty(importArgs.ImportProvider))
            {
                throw new Exception("Не указано наименование загрузчика эл. накладных!");
            }

            Dictionary<string, Type> typeMap = DigitalInvoiceReaderProvider.LoadTypeMap();

            IDigitalInvoiceReader digitalInvoiceReader = null;

            DigitalInvoiceReaderNameAttribute digitalInvoiceReaderNameAttribute;

            foreach (Type type in typeMap.Values)
            {
                digitalInvoiceReaderNameAttribute = DigitalInvoiceReaderProvider.GetDigitalInvoiceReaderNameAttribute(type);

                // Types without the attribute are skipped. Both sides are upper-cased, so
                // "dbf_sia" selects the reader registered as "DBF_SIA".
                if (digitalInvoiceReaderNameAttribute != null && importArgs.ImportProvider.ToUpper() == digitalInvoiceReaderNameAttribute.Name.ToUpper())
                {
                    // The matched type needs a public constructor that takes exactly one
                    // ImportArgs, as DBFReader(ImportArgs) does. Otherwise CreateInstance throws,
                    // and the catch below reports that.
                    var args = new object[1] { importArgs };
                    try
                    {
                        digitalInvoiceReader = (IDigitalInvoiceReader)Activator.CreateInstance(type, args);
                    }
                    catch (Exception ex)
                    {
                        // Any construction failure is reported as a settings-file read error, and
                        // the original exception is kept as the inner exception.
                        string message = string.Format("Не удалось прочитать файл настроек [{0}] для загрузчика электронных накладных: [{1}]",
                            importArgs.XmlSettingsPath, importArgs.ImportProvider);
                        throw new Exception(message, ex);
                    }
                    // Stops at the first match, so only one instance is ever built.
                    break;
                }
            }
            // Reached with null only when no type's attribute matched the name.
            if (digitalInvoiceReader == null)
            {
                throw new Exception(String.Format("Не найден загрузчик электронных накладных: [{0}]. Проверьте правильность наименования загрузчика.", importArgs.ImportProvider));
            }
            return digitalInvoiceReader;
        }
    }
}
