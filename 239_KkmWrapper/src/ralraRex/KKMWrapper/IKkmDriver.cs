using System;
using System.Collections.Generic;
using System.Xml;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Драйвер фискального регистратора. Реализации наследуют DefaultKKMDriver, который даёт общие
    /// члены (режим без фискализации, дата последнего чека, проверка кодов маркировки, печать
    /// нефискального текста).
    /// </summary>
    public interface IKkmDriver
    {
        /// <summary>Подключение к устройству.</summary>
        void Initialize();

        KkmDataValidateSupport KkmDataValidateSupport { get; }

        /// <summary>Печать документа; возвращает номер чека в ККМ (0 — номер не получен).</summary>
        long PrintCheque(KKM_CHEQUE cheque, string kkmName, XmlDocument parameters);

        void PrintChequeCopy(KKM_CHEQUE cheque);

        void Annulate();

        void PrintXReport(bool startReport, KKM_CASH_SESSION cashSession);

        void PrintZReport(KKM_CASH_SESSION cashSession);

        void PrintCurrentCalcStateReport();

        void PrintTaxReport();

        void PrintYReport(List<KKM_YReportData> yReportData);

        void PrintSectionReport(List<KKM_SectionReportData> reportData, decimal summTotal);

        void PrintNonFiscalDoc(string dataString, bool printHeader);

        void OpenDrawer();

        /// <summary>Дата и время часов ККМ.</summary>
        DateTime KkmDate { get; set; }

        /// <summary>Дата последнего чека (DateTime.MinValue — неизвестна).</summary>
        DateTime LastChequeDate { get; }

        string HeaderText { get; set; }

        string EndText { get; set; }

        string GetKKMState();

        string GetKKMNumber();

        /// <summary>Сумма продаж за смену по данным ККМ.</summary>
        decimal KKMCashSessionSum { get; }

        /// <summary>Наличные в денежном ящике.</summary>
        decimal GetCashSumm();

        bool AllowPrintChequeWithoutOpenCashSession { get; }

        /// <summary>Устройство печатает без фискализации.</summary>
        bool NonFiscalMode { get; }

        KKMZReport ZReport { get; }

        /// <summary>Источник номера чека, когда ККМ его не сообщает.</summary>
        Func<long> GetKKMChequeNumber { get; set; }

        KKMOFDStatus OFDStatus { get; }

        FiscalDocumentData FiscalDocumentData { get; }

        bool SessionOpened { get; }

        decimal SalesSum { get; }

        decimal ReturnsSum { get; }

        /// <summary>Передаёт в ККМ имя текущего кассира.</summary>
        void SetKKMOperatorName();

        /// <summary>Код маркировки уже успешно проверен на ККМ.</summary>
        bool GetKizMarkProcessStatus(KIZ_MARK kizMark);

        /// <summary>Проверка кода маркировки средствами ККМ.</summary>
        bool CheckKizMark(KIZ_MARK kizMark);

        /// <summary>Забывает результат проверки кода маркировки.</summary>
        void RemoveKizMark(string kizBarcode);

        void Dispose();
    }
}
