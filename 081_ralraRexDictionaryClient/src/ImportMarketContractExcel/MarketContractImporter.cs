/*
 * Imports marketing-contract plan values from the first sheet of an .xlsx workbook and writes them
 * to the database through IMarketContractManager. ImportAsync runs Import on a task. Import turns
 * the sheet into one Entity per data row with ParceExcel and loads every referenced good in a
 * single call. Then, for each contract, it fetches the four stored XML documents (pharmacies,
 * goods, sale-sum plans and per-good plans), merges the row into them and saves them back with
 * manager.Import. Import is a lazy iterator that yields one log message per skipped row, skipped
 * value or saved contract, so no work happens until the caller enumerates it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using ralraRex.Dictionary.Client.ImportMarketContractExcel.Interfaces;
using ralraRex.Dictionary.Client.ImportMarketContractExcel.Models;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using ralraRex.Dictionary.Client.MarketContract.Enums;

namespace ralraRex.Dictionary.Client.ImportMarketContractExcel
{
    /// <summary>
    /// Holds only the manager; all per-import state lives in the nested IMP_* objects that Import
    /// creates.
    /// </summary>
    public class MarketContractImporter : IMarketContractImporter
    {
        private readonly IMarketContractManager manager;

        /// <summary>
        /// Raised with (current step, total steps): once with 0 before the first contract, then
        /// with 1 to N as each contract starts, where N is the number of parsed rows.
        /// </summary>
        public event Action<int, int> Updated;

        public MarketContractImporter(IMarketContractManager marketContractManager)
        {
            if (marketContractManager == null)
            {
                throw new ArgumentNullException("marketContractManager");
            }
            this.manager = marketContractManager;
        }

        /// <summary>
        /// Each contract is written by its own manager.Import call before the next row is examined.
        /// Stopping enumeration, or cancelling the token, therefore halts between contracts or
        /// between planned values and leaves contracts saved so far as they are.
        /// </summary>
        private IEnumerable<string> Import(
            string fileName, PlanParameter planParam, long idOrganizer, OrganizerType organizerType, CancellationToken token)
        {
            // Shared by every contract in the run. It carries the chosen plan parameter and, after
            // the lookup below, the goods dictionary keyed by code.
            var parameters = new IMP_ParameterManager()
            {
                planParam = planParam
            };

            // Производим парсинг Excel-документа
            var excelMarketContracts = ParceExcel(fileName);
            // Null means the workbook has no sheets and an empty list means there is no row below
            // the header. In both cases nothing is yielded and no progress is raised.
            if ((excelMarketContracts == null) || (excelMarketContracts.Count == 0))
            {
                yield break;
            }

            var index = 0;
            this.OnUpdated(index, excelMarketContracts.Count);
            // Good codes are gathered from every row, since a row that failed to yield a value in
            // some column lacks that column's code.
            var goodCodes = excelMarketContracts.SelectMany(contract => contract.PlannedValues).Select(plannedValue => plannedValue.GoodCode).Distinct().ToList();
            // Empty codes come from columns whose header had no bracketed code, and they are
            // dropped before the lookup. A code the lookup does not return is reported later for
            // each planned value rather than failing here.
            parameters.goods = this.manager.GetGoodsByCodeList(goodCodes.Where(goodCode => !string.IsNullOrEmpty(goodCode)).ToList());

            // Для каждого обработанного договора производим запись в БД
            foreach (var marketContract in excelMarketContracts)
            {
                // A fresh working object per contract, so the XML documents and the pharmacy of
                // one row never carry over into the next.
                MarketContractImporter.IMP_EntityManager IMPEntityManager = new IMP_EntityManager();
                IMPEntityManager.Parameters = parameters;

                // The contract counts as started before any check, so skipped rows still move the
                // progress to N of N.
                index++;
                this.OnUpdated(index, excelMarketContracts.Count);
                // Checked after the progress event, so a cancelled run can show one step more than
                // it processed.
                if (token.IsCancellationRequested)
                {
                    yield break;
                }

                // Проверки на корректность разбора Excel-документа
                if (string.IsNullOrEmpty(marketContract.MarketContractCode))
                {
                    // Each rejected row yields its message and moves on, and nothing is written
                    // for that contract.
                    var message = string.Format(
                        "Не указан номер маркетингового договора \"{0}\"", marketContract.MarketContractName);
                    Logger.Info(message);
                    yield return message;
                    continue;
                }

                // Happens when the sheet had no header row or no value columns, or when none of
                // the row's value cells was numeric.
                if ((marketContract.PlannedValues == null) || (marketContract.PlannedValues.Count == 0))
                {
                    var message = string.Format(
                        "Не указаны плановые значения для маркетингового договора \"{0}\" №{1}",
                        marketContract.MarketContractName,
                        marketContract.MarketContractCode);
                    Logger.Info(message);
                    yield return message;
                    continue;
                }

                // Получаем данные из БД
                IMPEntityManager.xmlContractData =
                    this.manager.GetMarketContractByCode(!string.IsNullOrEmpty(marketContract.MarketContractCode) ? marketContract.MarketContractCode : null);

                // A code unknown to the database starts from four empty <XML /> roots, which are
                // then filled and passed to manager.Import just like stored documents.
                if (IMPEntityManager.xmlContractData == null)
                {
                    IMPEntityManager.xmlContractData = new XmlContractData()
                    {
                        Pharmacy = "<XML />",
                        Goods = "<XML />",
                        PlanSale = "<XML />",
                        Plan = "<XML />",
                    };
                }

                // A stored string that is not well-formed XML makes XDocument.Parse throw, which
                // ends the whole enumeration and faults the caller's task.
                IMPEntityManager.pharmacyXMLValue = XDocument.Parse(IMPEntityManager.xmlContractData.Pharmacy);
                IMPEntityManager.goodsXMLValue = XDocument.Parse(IMPEntityManager.xmlContractData.Goods);
                IMPEntityManager.planSaleXMLValue = XDocument.Parse(IMPEntityManager.xmlContractData.PlanSale);
                IMPEntityManager.planXMLValue = XDocument.Parse(IMPEntityManager.xmlContractData.Plan);

                // Empty code or name cells are passed as null rather than as empty strings.
                IMPEntityManager.contractor = this.manager.GetContractorByCodeOrName(!string.IsNullOrEmpty(marketContract.PharmacyCode) ? marketContract.PharmacyCode : null, !string.IsNullOrEmpty(marketContract.PharmacyName) ? marketContract.PharmacyName : null);

                if (IMPEntityManager.contractor == null)
                {
                    var message = string.Format(
                        "Не найдена аптека \"{0}\" с кодом {1}", marketContract.PharmacyName, marketContract.PharmacyCode);
                    Logger.Info(message);
                    yield return message;
                    continue;
                }

                // The pharmacy is added as a MEMBER only if no existing MEMBER carries its Id in
                // ID_CONTRACTOR_GLOBAL, so importing the same row twice does not duplicate it.
                var existsContractors = IMPEntityManager.pharmacyXMLValue.Root.Elements("MEMBER").ToList();
                if (existsContractors.All(memberElement => (memberElement.Element("ID_CONTRACTOR_GLOBAL") != null ? memberElement.Element("ID_CONTRACTOR_GLOBAL").Value : null) != IMPEntityManager.contractor.Id.ToString()))
                {
                    var memberElement = new XElement("MEMBER");
                    // Nn is the zero-based position and is left out for position 0. With two
                    // members already present, the new one gets Nn 2.
                    if (existsContractors.Count > 0)
                    {
                        memberElement.Add(new XElement("Nn", existsContractors.Count));
                    }
                    memberElement.Add(new XElement("ID_CONTRACTOR_GLOBAL", IMPEntityManager.contractor.Id.ToString()));
                    if (!string.IsNullOrEmpty(IMPEntityManager.contractor.Name))
                    {
                        memberElement.Add(new XElement("NAME", IMPEntityManager.contractor.Name));
                    }
                    if (!string.IsNullOrEmpty(IMPEntityManager.contractor.Address))
                    {
                        memberElement.Add(new XElement("ADDRESS", IMPEntityManager.contractor.Address));
                    }
                    IMPEntityManager.pharmacyXMLValue.Root.Add(memberElement);
                }

                // Each planned value is one value column of the row. It may add a GOODS entry and
                // then sets one plan figure.
                foreach (var plannedValue in marketContract.PlannedValues)
                {
                    IMPEntityManager.plannedValue = plannedValue;
                    if (token.IsCancellationRequested)
                    {
                        yield break;
                    }

                    // Re-read for every value so the duplicate check and the Nn numbering include
                    // goods added by earlier columns of the same row.
                    var goodElements = IMPEntityManager.goodsXMLValue.Root.Elements("GOODS").ToList();

                    if (!string.IsNullOrEmpty(IMPEntityManager.plannedValue.GoodCode))
                    {
                        Good good;
                        // A code missing from the looked-up goods skips only this column, and the
                        // rest of the row is still merged.
                        if (!parameters.goods.TryGetValue(IMPEntityManager.plannedValue.GoodCode, out good))
                        {
                            var message = string.Format(
                            "Не найден товар по коду {0}", IMPEntityManager.plannedValue.GoodCode);
                            Logger.Info(message);
                            yield return message;
                            continue;
                        }

                        if (goodElements.All(goodElement => (goodElement.Element("ID_GOODS_GLOBAL") != null ? goodElement.Element("ID_GOODS_GLOBAL").Value : null) != good.Id.ToString()))
                        {
                            var goodElement = new XElement("GOODS");
                            if (goodElements.Count > 0)
                            {
                                goodElement.Add(new XElement("Nn", goodElements.Count));
                            }
                            goodElement.Add(new XElement("ID_GOODS_GLOBAL", good.Id.ToString()));
                            if (!string.IsNullOrEmpty(good.Barcode))
                            {
                                goodElement.Add(new XElement("BARCODE", good.Barcode));
                            }
                            if (!string.IsNullOrEmpty(good.Code))
                            {
                                goodElement.Add(new XElement("CODE", good.Code));
                            }
                            if (!string.IsNullOrEmpty(good.Name))
                            {
                                goodElement.Add(new XElement("NAME", good.Name));
                            }
                            if (!string.IsNullOrEmpty(good.ProducerName))
                            {
                                goodElement.Add(new XElement("PRODUCER", good.ProducerName));
                            }
                            IMPEntityManager.goodsXMLValue.Root.Add(goodElement);
                        }
                    }

                    // The GOODS entry above stays in the document even when this column is then
                    // skipped.
                    if (string.IsNullOrEmpty(IMPEntityManager.plannedValue.Value))
                    {
                        var message = string.Format(
                            "Не указано плановое значение для маркетингового договора \"{0}\" №{1}",
                            marketContract.MarketContractName,
                            marketContract.MarketContractCode);
                        Logger.Info(message);
                        yield return message;
                        continue;
                    }

                    // Обработка XML-ки с плановыми значениями (для клиента)
                    if (parameters.planParam == PlanParameter.SaleSum)
                    {
                        // Sale-sum plans are keyed by contractor Id alone. When a row has several
                        // value columns, each one overwrites Summ, and the last column's value is
                        // the one saved.
                        var planElement = IMPEntityManager.planSaleXMLValue.Root.Elements("PLAN_STRING").FirstOrDefault(plan => (plan.Element("Id") != null ? plan.Element("Id").Value : null) == IMPEntityManager.contractor.Id.ToString());

                        // Если запись о плане по данному клиенту найдена - обновляем значение
                        if ((planElement != null) && (planElement.Element("Summ") != null))
                        {
                            planElement.Element("Summ").Value = IMPEntityManager.plannedValue.Value;
                        }
                        else // или создаем новую
                        {
                            var planStringElement = new XElement(
                                "PLAN_STRING",
                                new XElement("Id", IMPEntityManager.contractor.Id.ToString()),
                                new XElement("IsGroup", 0.ToString()),
                                new XElement("Summ", IMPEntityManager.plannedValue.Value));
                            IMPEntityManager.planSaleXMLValue.Root.Add(planStringElement);
                        }
                    }
                    else if (!string.IsNullOrEmpty(IMPEntityManager.plannedValue.GoodCode)) // Обработка XML-ки с плановыми значениями (для товара)
                    {
                        // Per-good plans are keyed by good Id, contractor Id and plan parameter
                        // name, so one good and pharmacy can hold a value per parameter. The goods
                        // indexer cannot miss here because an unknown code already took the
                        // continue above. When the parameter is not SaleSum, a value from a column
                        // without a good code is dropped with no message.
                        var planElement = IMPEntityManager.planXMLValue.Root
                            .Elements("PLAN")
                            .FirstOrDefault(plan =>
                                (plan.Element("ID_GOODS_GLOBAL") != null ? plan.Element("ID_GOODS_GLOBAL").Value : null) == parameters.goods[IMPEntityManager.plannedValue.GoodCode].Id.ToString() &&
                                (plan.Element("ID_CONTRACTOR_GLOBAL") != null ? plan.Element("ID_CONTRACTOR_GLOBAL").Value : null) == IMPEntityManager.contractor.Id.ToString() &&
                                (plan.Element("PLAN_PARAMETER") != null ? plan.Element("PLAN_PARAMETER").Value : null) == parameters.planParam.ToString());

                        // Если запись о плане товара найдена - обновляем значение
                        if ((planElement != null) && (planElement.Element("VALUE") != null))
                        {
                            planElement.Element("VALUE").Value = IMPEntityManager.plannedValue.Value;
                        }
                        else // или создаем новую
                        {
                            var planElementNew = new XElement(
                                "PLAN",
                                new XElement("ID_GOODS_GLOBAL", parameters.goods[IMPEntityManager.plannedValue.GoodCode].Id.ToString()),
                                new XElement("ID_CONTRACTOR_GLOBAL", IMPEntityManager.contractor.Id.ToString()),
                                new XElement("PLAN_PARAMETER", parameters.planParam.ToString()),
                                new XElement("VALUE", IMPEntityManager.plannedValue.Value));
                            IMPEntityManager.planXMLValue.Root.Add(planElementNew);
                        }
                    }
                }

                // Checks the merged document, so a contract whose stored goods list is not empty
                // is saved even if none of this row's codes resolved. A new contract with no
                // resolved goods is not saved.
                if (!IMPEntityManager.goodsXMLValue.Root.Elements("GOODS").Any())
                {
                    var message = string.Format(
                            "Отсутствуют товары для маркетингового договора \"{0}\" №{1}",
                            marketContract.MarketContractName,
                            marketContract.MarketContractCode);
                    Logger.Info(message);
                    yield return message;
                    continue;
                }

                // Сохраняем измененные данные в БД
                this.manager.Import(
                    !string.IsNullOrEmpty(marketContract.MarketContractCode) ? marketContract.MarketContractCode : null,
                    !string.IsNullOrEmpty(marketContract.MarketContractName) ? marketContract.MarketContractName : null,
                    IMPEntityManager.goodsXMLValue.ToString(),
                    IMPEntityManager.pharmacyXMLValue.ToString(),
                    IMPEntityManager.planXMLValue.ToString(),
                    IMPEntityManager.planSaleXMLValue.ToString(),
                    !string.IsNullOrEmpty(marketContract.PlannedDateFrom) ? marketContract.PlannedDateFrom : null,
                    !string.IsNullOrEmpty(marketContract.PlannedDateTo) ? marketContract.PlannedDateTo : null,
                    organizerType.ToString(),
                    idOrganizer);

                // Reached only after manager.Import returns. If it throws, enumeration ends and
                // the ImportAsync task faults.
                var successMessage = string.Format(
                    "Успешно обработан маркетинговый договор \"{0}\" №{1}",
                    marketContract.MarketContractName,
                    marketContract.MarketContractCode);
                Logger.Info(successMessage);
                yield return successMessage;
            }
        }

        /// <summary>
        /// Builds one Entity per row, from row 1 up to the first missing row, so a blank gap ends
        /// the data. Columns 0 to 3 hold pharmacy code, pharmacy name, contract code and contract
        /// name. Planned values come from column 4 up to, but not including, columnIndex, and the
        /// header row decides that layout.
        /// </summary>
        private static List<Entity> ParceExcel(string fileName)
        {
            XSSFWorkbook xssWorkbook;
            // The sheet is read after this stream is closed, so the workbook must be fully loaded
            // by its constructor.
            using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                xssWorkbook = new XSSFWorkbook(fileStream);
                if (xssWorkbook.NumberOfSheets == 0)
                {
                    return null;
                }
            }
            var sheet = xssWorkbook.GetSheetAt(0);
            var formatter = new DataFormatter();
            string marketContractStartDate = null;
            string marketContractEndDate = null;

            var goodCodes = new Dictionary<int, string>();
            var result = new List<Entity>();
            // End of the value columns. Without a header row it stays 4, and every row gets no
            // planned values.
            var columnIndex = 4;

            // Разбор заголовка таблицы (по нему расшифровываются последующие столбцы)
            var headerRow = sheet.GetRow(0);
            if (headerRow != null)
            {
                var value = formatter.FormatCellValue(headerRow.GetCell(4));
                // Single-column layout: column 4 holds one value per row and no good code. A
                // bracketed pair of date-shaped groups in the header, such as
                // [dd.mm.yyyy-dd.mm.yyyy], gives the two strings as written.
                if (value.Contains("Плановое значение"))
                {
                    var regex = new Regex(@"\[(\d{2}.\d{2}.\d{4})-(\d{2}.\d{2}.\d{4})\]");
                    if (regex.IsMatch(value))
                    {
                        var match = regex.Match(value);
                        marketContractStartDate = match.Groups[1].Value;
                        marketContractEndDate = match.Groups[2].Value;
                    }

                    // Makes column 4 the only value column.
                    columnIndex++;
                }
                else
                {
                    // Multi-column layout: every header from column 4 up to the first one that
                    // formats as empty marks a value column. No dates are read in this layout.
                    while (formatter.FormatCellValue(headerRow.GetCell(columnIndex)) != string.Empty)
                    {
                        columnIndex++;
                    }

                    // The first bracketed number in a header is that column's good code, so "Name
                    // [1234]" gives "1234". Columns without one keep no code.
                    var regex = new Regex(@"\[(\d+)\]");
                    for (var i = 4; i < columnIndex; i++)
                    {
                        value = formatter.FormatCellValue(headerRow.GetCell(i));
                        if (regex.IsMatch(value))
                        {
                            var match = regex.Match(value);
                            goodCodes.Add(i, match.Groups[1].Value);
                        }
                    }
                }
            }

            // Разбор строки с маркетинговым договором
            var rowIndex = 1;
            var dataRow = sheet.GetRow(rowIndex);
            while (dataRow != null)
            {
                // Dates come from the header, so every row shares the same range, or null.
                var marketContractEntity = new Entity()
                {
                    PharmacyCode = formatter.FormatCellValue(dataRow.GetCell(0)),
                    PharmacyName = formatter.FormatCellValue(dataRow.GetCell(1)),
                    MarketContractCode = formatter.FormatCellValue(dataRow.GetCell(2)),
                    MarketContractName = formatter.FormatCellValue(dataRow.GetCell(3)),
                    PlannedValues = new List<PlannedValue>(),
                    PlannedDateFrom = marketContractStartDate,
                    PlannedDateTo = marketContractEndDate,
                };

                for (var i = 4; i < columnIndex; i++)
                {
                    var plannedValue = new PlannedValue();

                    if (goodCodes.ContainsKey(i))
                    {
                        plannedValue.GoodCode = goodCodes[i];
                    }

                    var cell = dataRow.GetCell(i);
                    // Only numeric cells count: text, formula or blank cells are logged and
                    // dropped.
                    if (cell != null && cell.CellType == CellType.Numeric)
                    {
                        // Formatted with the current culture's default double format, so the
                        // decimal separator of a fractional value follows the machine's culture.
                        plannedValue.Value = cell.NumericCellValue.ToString();

                        marketContractEntity.PlannedValues.Add(plannedValue);
                    }
                    else
                    {
                        var message = string.Format(
                            "Для маркетингового договора \"{0}\" №{1} не удалось извлечь плановое значение для товара {2}",
                            marketContractEntity.MarketContractName,
                            marketContractEntity.MarketContractCode,
                            plannedValue.GoodCode);
                        Logger.Info(message);
                    }
                }

                result.Add(marketContractEntity);

                rowIndex++;
                dataRow = sheet.GetRow(rowIndex);
            }

            return result;
        }

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe on another thread between the
        /// check and the call cannot leave a null delegate.
        /// </summary>
        protected virtual void OnUpdated(int currentStep, int maxSteps)
        {
            var handler = Updated;
            if (handler != null)
            {
                handler(currentStep, maxSteps);
            }
        }

        /// <summary>
        /// Returns the distinct log messages, each followed by \r\n. An empty string means nothing
        /// was parsed. Because Distinct is applied, the same missing good code reported on several
        /// rows appears once. A token already cancelled when StartNew is called leaves the task
        /// cancelled without running it.
        /// </summary>
        public Task<string> ImportAsync(
            string fileName, PlanParameter planParam, long idOrganizer, OrganizerType organizerType, IBusyForm busyForm, CancellationToken token)
        {
            return Task<string>.Factory.StartNew(() =>
            {
                // Updated is raised inside Import, so this handler runs on the task's thread. It
                // sets the busy form's step, total and caption, for example 3 and 10 for the third
                // of ten contracts.
                this.Updated += (currentStep, maxSteps) =>
                {
                    busyForm.CurrentStep = currentStep;
                    busyForm.MaxSteps = maxSteps;
                    busyForm.Caption = string.Format("Импорт плановых значений ({0} из {1})", currentStep, maxSteps);
                };

                // Only creates the iterator. The import actually runs while Distinct and Aggregate
                // enumerate it on the next line.
                var errors = this.Import(fileName, planParam, idOrganizer, organizerType, token);

                return errors.Distinct().Aggregate(string.Empty, (current, message) => current + string.Format("{0}\r\n", message));
            }, token);
        }

        #region Классы для модели

        /// <summary>
        /// Per-run settings shared by every contract's IMP_EntityManager.
        /// </summary>
        class IMP_ParameterManager{

            public PlanParameter planParam { get; set; }

            /// <summary>
            /// Filled from GetGoodsByCodeList and looked up by the good code taken from the sheet
            /// header.
            /// </summary>
            public Dictionary<string, Good> goods;
        } 


        /// <summary>
        /// Working state for one contract: the four XML documents being merged, the record they
        /// came from, the resolved pharmacy and the planned value being processed.
        /// </summary>
        class IMP_EntityManager{

            public IMP_EntityManager(){
            }

            public IMP_ParameterManager Parameters { get; set; }

            public XDocument goodsXMLValue { get; set; }
            public XDocument pharmacyXMLValue { get; set; }
            public XDocument planSaleXMLValue { get; set; }
            public XDocument planXMLValue { get; set; }

            public XmlContractData xmlContractData { get; set; }

            public Models.Contractor contractor { get; set; }
            /// <summary>
            /// Replaced for each value column in turn, so it holds only the current one.
            /// </summary>
            public PlannedValue plannedValue { get; set; }

        }


        #endregion


    }
}
