/*
 * Keeps a CHEQUE.xml file in the given folder in step with the current cheque, for an external
 * customer display. UpdateXml rewrites the whole file from the cheque's totals, items, QR payment
 * state and loyalty cards, or deletes it when the cheque is empty. The file is also removed when
 * the object is created and when it is finalized, so no stale cheque is left on disk. If the
 * folder is blank or missing, no path is kept and every operation does nothing.
 */
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMPinpad;
using ralraRex.Dictionary.Server;
using ralraRex.Loyalty;
using ralraRex.MetaData.Core;
using ralraRex.Reports.Client;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace ralraRex.ARMCasherNew
{
    class DismartCheque
    {
        private readonly string _filePath;
        /// <summary>
        /// Built lazily on the first call to Format and reused afterwards.
        /// </summary>
        private CultureInfo formatCultureInfo;

        public DismartCheque(string directory)
        {
            var dir = directory;
            if (!string.IsNullOrWhiteSpace(dir) && Directory.Exists(dir))
            {
                _filePath = Path.Combine(dir, "CHEQUE.xml");
            }

            // Clears any file left from earlier. With no path, File.Exists returns false for null
            // and nothing is deleted.
            DeleteFile();
        }

        ~DismartCheque()
        {
            DeleteFile();
        }
        
        /// <summary>
        /// Joins the text of every SMS-type message from loyalty policies that can supply messages,
        /// one per line. Returns an empty string when there are none.
        /// </summary>
        private string GetCustomerDisplayInfo(CHEQUE cheque)
        {
            var informationString = new StringBuilder();
            var loyaltyMessageList = cheque.DiscountCardPolicyList.Where(c => c is ILoyaltyMessageList).Select(c => c as ILoyaltyMessageList);
            foreach (var lMessageList in loyaltyMessageList)
            {
                foreach (var lMessage in lMessageList.GetMessages().Where(m => m.MessageType == LoyaltyMessageType.SMS))
                {
                    informationString.AppendLine(lMessage.Text);
                }
            }

            return informationString.ToString();
        }

        public void UpdateXml(CHEQUE currentCheque)
        {
            if (string.IsNullOrWhiteSpace(_filePath))return;
            // A null cheque or one with no items deletes the file instead of writing it, so the
            // display shows nothing.
            if (currentCheque != null && currentCheque.CHEQUE_ITEMS.Any())
            {
                try
                {
                    var doc = new XmlDocument();
                    doc.AppendChild(doc.CreateXmlDeclaration("1.0", "windows-1251", null));

                    var xmlNode = doc.AddNode("CHEQUE");
                    xmlNode.AddNode("ROWQNT", currentCheque.CHEQUE_ITEMS.Count);
                    // Quantities are cast to whole numbers with Convert.ToInt32, which rounds half
                    // to even, so 2.5 counts as 2 and 0.4 as 0.
                    xmlNode.AddNode("UNITQNT", currentCheque.CHEQUE_ITEMS.Sum(item => Convert.ToInt32(item.QUANTITY)));
                    xmlNode.AddNode("SUM", Format(currentCheque.SUMM));
                    xmlNode.AddNode("SUMDIS", Format(currentCheque.SUM_DISCOUNT));
                    // Video 1 is chosen when an acquiring loyalty program is attached, otherwise
                    // video 2.
                    var videoId = currentCheque.LoyaltyPrograms != null && currentCheque.LoyaltyPrograms.ContainsKey(LoyaltyType.AcquiringLoyalty) ? 1 : 2;
                    xmlNode.AddNode("VIDEOID", videoId);
                    xmlNode.AddNode("BANNERID", 0);
                    xmlNode.AddNode("INFO", GetCustomerDisplayInfo(currentCheque));
                    xmlNode.AddNode("SUMSUR", Format(currentCheque.ChangeSum));
                    // Loads the cash register from the server on every update to get its global
                    // id.
                    var idCashRegisterGlobal = new CASH_REGISTER2_BL().LoadServer(AppConfigManager.IdCashRegister).ID_CASH_REGISTER_GLOBAL;
                    xmlNode.AddNode("ID_CASH_REGISTER_GLOBAL", idCashRegisterGlobal);

                    // QR_STATE is 1 when a QR code is present and some payment used the SberQR
                    // terminal. It is 0 when a QR code is present without such a payment, and
                    // empty when there is no QR code.
                    if (!string.IsNullOrEmpty(currentCheque.PaymentQRCode))
                    {
                        xmlNode.AddNode("QR", currentCheque.PaymentQRCode);
                        if (currentCheque.CHEQUE_PAYMENTS.Any(cp => cp.TERMINAL_TYPE == PinpadType.SberQR.ToString()))
                        {
                            xmlNode.AddNode("QR_STATE", 1);
                        }
                        else
                        {
                            xmlNode.AddNode("QR_STATE", 0);
                        }
                    }
                    else
                    {
                        xmlNode.AddNode("QR_STATE", String.Empty);
                    }

                    // Adds the total spelled out in words, produced by RusCurrency from the cheque
                    // sum.
                    xmlNode.AddNode("RSS", String.Format("Сумма чека: {0}", RusCurrency.Str(Convert.ToDouble(currentCheque.SUMM))));

                    var xmlNodeItems = xmlNode.AddNode("Items");
                    for (int i = 0; i < currentCheque.CHEQUE_ITEMS.Count; i++)
                    {
                        var item = currentCheque.CHEQUE_ITEMS[i];
                        var itemNode = xmlNodeItems.AddNode("Item");
                        itemNode.AddNode("ROWNUM", i + 1);
                        itemNode.AddNode("GOODS_NAME", item.GOODS_NAME);
                        itemNode.AddNode("GOODS_QNT", Convert.ToInt32(item.QUANTITY));
                        itemNode.AddNode("GOODS_UNIT", item.UNIT_NAME);
                        itemNode.AddNode("GOODS_PRICE", Format(item.PRICE));
                        itemNode.AddNode("ROW_SUM", Format(item.SUMM));
                        itemNode.AddNode("ROWSUMDIS", Format(item.SUMM_DISCOUNT));
                    }

                    var loyaltyProgramsNode = xmlNode.AddNode("LoyaltyPrograms");
                    // Only programs whose card is a LoyaltyCard are written; the LoyaltyPrograms
                    // element is still written, empty, when there are none.
                    if (currentCheque.LoyaltyPrograms != null)
                    foreach (var program in currentCheque.LoyaltyPrograms.Values)
                    {
                        var programCard = program.GetLoyaltyCard() as LoyaltyCard;
                        if (programCard != null)
                        {
                            var programCardInfo = program.GetLoyaltyCardInfo(false);
                            var programNode = loyaltyProgramsNode.AddNode("LoyaltyProgram");
                            programNode.AddNode("PROGRAM_NAME", program.Name);
                            programNode.AddNode("BALANCE", programCardInfo.Balance);
                            programNode.AddNode("AVAILABLE_AMOUNT", programCard.DiscountSum);
                            // A missing acquired-balance change is written as 0.
                            programNode.AddNode("TOTAL_ACQUIRED", programCard.AcquiredBalanceChange ?? 0);
                            programNode.AddNode("NUMBER", programCardInfo.CardNumber);
                            programNode.AddNode("FIRSTNAME", programCardInfo.ClientName);
                        }
                    }

                    // Save overwrites the file in one call, so the display sees a complete cheque.
                    // A failure is logged and the previous file may remain.
                    doc.Save(_filePath);
                }
                catch (Exception exception)
                {
                    ARMLogger.Error(String.Format("Ошибка при сохранении файла {0}", _filePath));
                    ARMLogger.Error(exception.ToString());
                }
            }
            else
            {
                DeleteFile();
            }
        }

        /// <summary>
        /// Gives two decimals with a dot and no grouping, for example 1234.5 gives "1234.50" and
        /// 1234567 gives "1234567.00".
        /// </summary>
        private string Format(decimal value)
        {
            if (formatCultureInfo == null)
            {
                formatCultureInfo = CultureInfo.CreateSpecificCulture("ru-RU");
                formatCultureInfo.NumberFormat.NumberDecimalSeparator = ".";
                formatCultureInfo.NumberFormat.NumberGroupSeparator = string.Empty;
            }

            return value.ToString("N2", formatCultureInfo);
        }

        /// <summary>
        /// Failures such as a locked file are logged and not rethrown, since this also runs from
        /// the finalizer.
        /// </summary>
        private void DeleteFile()
        {
            try
            {
                if (File.Exists(_filePath))
                {
                    File.Delete(_filePath);
                }
            }
            catch (Exception exception)
            {
                ARMLogger.Error(String.Format("Ошибка при удалении файла {0}", _filePath));
                ARMLogger.Error(exception.ToString());
            }
        }
    }
}
