/*
 * Checks a summary inventory before it is processed and reports each problem in WinForms dialogs.
 * The constructor loads the document once through the business layer, and Validate runs the checks
 * in a fixed order: rows present, full-inventory confirmation, statement dates, movement dates,
 * shortages, then three marking-code (KIZ) checks. The first failure or user refusal returns
 * false, and true comes back only when every check passes or is confirmed. The two
 * message-returning KIZ checks give XML, which GetMessageValidation reduces to text lines and
 * ShowMessageValidation shows together with row warnings.
 */
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.Inventory.Client.InventorySved
{
    internal class InventorySvedValidator
    {
        private readonly INVENTORY_SVED_BL _bl;
        private readonly INVENTORY_SVED _inventory;

        public InventorySvedValidator(System.Guid idInventorySved, INVENTORY_SVED_BL bl)
        {
            _bl = bl;
            // Loaded once here; Validate works on this snapshot for the header and rows, while
            // each database check runs anew.
            _inventory = _bl.Load(idInventorySved);
        }

        public bool Validate()
        {
            // A summary with no statements is rejected before any database check runs.
            if (_inventory.Items.Count < 1)
            {
                MessageBox.Show("В текущем документе нет ни одной ведомости !",
                                "Ошибка",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error
                    );
                return false;
            }

            if (_inventory.FULL)
            {
                var message = "Текущий документ помечен как \"Полная инвентаризация\" !" +
                              "\r\n\r\nНезаведенные товары будут СПИСАНЫ ПОЛНОСТЬЮ !!!" +
                              "\r\n\r\nВы действительно хотите провести ПОЛНУЮ инвентаризацию ?";
                // Only an explicit Yes continues; No or Cancel stops validation.
                if (MessageBox.Show(message, "Предупреждение", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                {
                    return false;
                }
            }

            // A false flag here is a hard error with no option to continue.
            if (_bl.ValidateOnVedDoc(_inventory.ID_DOCUMENT_GLOBAL) == false)
            {
                MessageBox.Show("В текущем документе имеются ведомости у которых,\nДата создания больше Даты инвентаризации !",
                                "Ошибка",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error
                    );
                return false;
            }

            if (_bl.ValidateOnDateDoc(_inventory.ID_DOCUMENT_GLOBAL) == false)
            {
                var message = "Для партий, указанные в ведомостях этого документа,\nсуществуют движения с более поздним временем. \n\n" +
                              "Необходимо изменить дату и время этого документа. \nОтработать документ?";
                // Default button is No; only an explicit No stops, and Yes accepts processing
                // despite later movements.
                if (MessageBox.Show(message, "Вопрос", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return false;
                }
            }

            // When shortages exist, declining the shortage dialog stops validation; confirming it
            // continues with the marking-code checks below.
            var items = _bl.GetShortage(_inventory.ID_DOCUMENT_GLOBAL).ToArray();
            if (items.Length > 0)
            {
                // The shortage rows are shown modally with the document number and store name.
                var inventorySvedShortageForm = new InventorySvedShortageForm(items, _inventory.DOC_NUM, _inventory.STORE_NAME);
                inventorySvedShortageForm.ShowDialog();
                if (inventorySvedShortageForm.DialogResult != DialogResult.OK)
                {
                    return false;
                }
            }

            // Both KIZ checks below share this builder, but each returns right after showing its
            // message, so it never holds more than one block.
            var validateKiz = string.Empty;
            var messageValidation = new System.Text.StringBuilder();
            validateKiz = _bl.ValidateOnKizQty(_inventory.ID_DOCUMENT_GLOBAL);
            // A blank message means the check passed.
            if (!string.IsNullOrWhiteSpace(validateKiz))
            {
                messageValidation.AppendLine("Невозможно отработать сводную инвентаризацию.");
                messageValidation.AppendLine("Существует партия, для которой введенное количество превышает количество КИЗ партии.");
                // The procedure's XML is replaced by its message texts, one per line; unparsable
                // XML yields an empty string, so only the two heading lines remain.
                validateKiz = GetMessageValidation(validateKiz);
                messageValidation.AppendLine(validateKiz);

                // Validation stops with false whatever the user does in the shown dialog.
                ShowMessageValidation(messageValidation.ToString(), _inventory);
                return false;
            }

            validateKiz = _bl.ValidateOnKizNeedScan(_inventory.ID_DOCUMENT_GLOBAL);
            if (!string.IsNullOrWhiteSpace(validateKiz))
            {
                messageValidation.AppendLine("Невозможно отработать сводную инвентаризацию.");
                messageValidation.AppendLine("Необходимо отсканировать КИЗы для:");
                validateKiz = GetMessageValidation(validateKiz);
                messageValidation.AppendLine(validateKiz);

                ShowMessageValidation(messageValidation.ToString(), _inventory);
                return false;
            }

            if (_bl.ValidateOnKizShortage(_inventory.ID_DOCUMENT_GLOBAL) == false)
            {
                var message = "По КИЗам маркированного товара, которые отсутствуют в инвентаризационных описях,\r\n" +
                              "будут сформированы и отправлены схемы списания 552 в МДЛП.\r\n" +
                              "Возврат списанных КИЗов в оборот после отработки инвентаризации будет невозможен.\r\n" +
                              "Отработать документ ? \n\n";
                // Default button is No, so only an explicit Yes lets processing go ahead.
                if (MessageBox.Show(message, "Вопрос", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds one error from the text, collects summary warnings from the rows, and hands both
        /// sets to ContinueWithWarningsAndBreakOnErrors; blank text shows nothing.
        /// </summary>
        private static void ShowMessageValidation(string messageValidation, INVENTORY_SVED inventory)
        {
            if (!string.IsNullOrWhiteSpace(messageValidation))
            {
                var validationArgs = new CommonEx.Base.Validation.ValidationArgs(inventory);
                validationArgs.AddError(new Validation.InvalidKizGroupShared(messageValidation));

                var warningNormPacks = new CommonEx.Base.Validation.ValidationArgs(inventory);
                CommonEx.Base.Validation.ValidationUtils.GetValidationItemSummaryWarnings(warningNormPacks, inventory.Items);

                CommonEx.Base.Validation.ValidationUtils.ContinueWithWarningsAndBreakOnErrors(new[] { validationArgs, warningNormPacks });
            }
        }

        /// <summary>
        /// Joins the inner text of every message element lying under a messages element, one per
        /// line; for example, messages holding "A" and "B" become "A\r\nB\r\n".
        /// </summary>
        private static string GetMessageValidation(string messageValidation)
        {
            var result = string.Empty;
            var xmlDoc = new System.Xml.XmlDocument();
            try
            {
                xmlDoc.LoadXml(messageValidation);
                var row = new System.Text.StringBuilder();
                var tempNodeList = xmlDoc.SelectNodes("//messages//message");
                if (tempNodeList != null)
                {
                    foreach (var item in tempNodeList)
                    {
                        var tempNode = item as System.Xml.XmlNode;
                        if (tempNode != null)
                        {
                            row.AppendLine(tempNode.InnerText);
                        }
                    }
                }
                // Assigned only after the loop finishes, so any exception during parsing leaves
                // the result empty.
                result = row.ToString();
            }
            catch
            {
            }
            return result;
        }
    }
}
