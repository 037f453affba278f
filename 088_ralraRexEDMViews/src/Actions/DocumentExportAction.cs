using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Core;
using ralraRex.EDM.Core.Exceptions;
using ralraRex.EDM.Core.Interfaces;
using ralraRex.EDM.Data.Models.Converters;
using ralraRex.MetaData.Core;

namespace ralraRex.EDM.Actions
{
    /// <summary>
    /// Отправка документа строки грида в ЭДО. Тип документа ЭДО берётся по коду плагина формы
    /// (тот же код, под которым хранятся пакеты печати документа), идентификатор - по строке.
    /// </summary>
    public class DocumentExportAction
    {
        /// <summary>
        /// Типы документов, которые экспортёр ЭДО умеет прочитать по идентификатору.
        /// </summary>
        private static readonly DocumentType[] exportableTypes =
        {
            DocumentType.IncomingInvoice,
            DocumentType.MovingBetweenUnits,
            DocumentType.Moving,
            DocumentType.ReturnToSupplier,
            DocumentType.SalesInvoice,
            DocumentType.ReturnFromBuyer,
        };

        private readonly Func<IEdmExporter> createExporter;

        public DocumentExportAction()
            : this(() => new EdmFactory().CreateEdmExporter())
        {
        }

        internal DocumentExportAction(Func<IEdmExporter> createExporter)
        {
            this.createExporter = createExporter;
        }

        /// <summary>
        /// Отправляет документ строки row в ЭДО.
        /// </summary>
        /// <param name="gridController">Грид формы документа.</param>
        /// <param name="row">Строка документа.</param>
        /// <param name="auto">true - автоматическая отправка после отработки: документ склада, не
        /// выгружаемого в ЭДО, пропускается молча, ошибка отправки не прерывает отработку.</param>
        public void Execute(IGridController gridController, DataRow row, bool auto)
        {
            if (row == null)
            {
                return;
            }

            var converter = new DocumentTypeConverter();
            var pluginCode = gridController.PluginForm.MetaPlugin.Mnemocode;
            var documentType = exportableTypes.FirstOrDefault(t => converter.ConvertToBatchPrintingCode(t) == pluginCode);

            if (documentType == DocumentType.Unknown)
            {
                // Документы этой формы в ЭДО не отправляются.
                return;
            }

            try
            {
                this.createExporter().ExportDocument(gridController.RowGuid(row), documentType);
            }
            catch (StoreNotActiveException exception)
            {
                if (!auto)
                {
                    ShowError(exception);
                }
            }
            catch (Exception exception)
            {
                if (!auto)
                {
                    throw;
                }

                ShowError(exception);
            }
        }

        private static void ShowError(Exception exception)
        {
            MessageBox.Show(
                "Документ не отправлен в ЭДО: " + exception.Message,
                "Экспорт в ЭДО",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }
    }
}
