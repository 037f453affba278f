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

namespace ralraRex.EDM
{
    /// <summary>
    /// Подписание в ЭДО документа строки грида (титул получателя), например приходной накладной после
    /// её проведения. Тип документа ЭДО берётся по коду плагина формы, идентификатор - по строке.
    /// </summary>
    public class DocumentSignAction
    {
        /// <summary>
        /// Документы, которые подписывает получатель.
        /// </summary>
        private static readonly DocumentType[] signableTypes =
        {
            DocumentType.IncomingInvoice,
            DocumentType.MovingBetweenUnits,
            DocumentType.MovingBetweenUnitsAcceptanceCertificate,
        };

        private readonly Func<IEdmSigner> createSigner;

        public DocumentSignAction()
            : this(() => new EdmFactory().CreateEdmSigner())
        {
        }

        internal DocumentSignAction(Func<IEdmSigner> createSigner)
        {
            this.createSigner = createSigner;
        }

        /// <summary>
        /// Подписывает документ строки row в ЭДО.
        /// </summary>
        /// <param name="auto">true - подписание сразу после проведения: документ, которого нет в ЭДО
        /// (поставщик без оператора ЭДО, документ не найден), пропускается молча, прочие ошибки
        /// показываются и проведение не прерывают.</param>
        /// <returns>true, если документ подписан.</returns>
        public bool Execute(IGridController gridController, DataRow row, bool auto)
        {
            if (row == null)
            {
                return false;
            }

            var converter = new DocumentTypeConverter();
            var pluginCode = gridController.PluginForm.MetaPlugin.Mnemocode;
            var documentType = signableTypes.FirstOrDefault(t => converter.ConvertToBatchPrintingCode(t) == pluginCode);

            if (documentType == DocumentType.Unknown)
            {
                return false;
            }

            try
            {
                // Документ проверен при проведении: подписываем в том статусе, что отдал оператор.
                return this.createSigner().Sign(gridController.RowGuid(row), documentType, entity => true);
            }
            catch (Exception exception) when (auto && (exception is DocumentNotFoundException || exception is ArgumentOutOfRangeException))
            {
                return false;
            }
            catch (Exception exception) when (auto)
            {
                MessageBox.Show(
                    "Документ не подписан в ЭДО: " + exception.Message,
                    "Подписание в ЭДО",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return false;
            }
        }
    }
}
