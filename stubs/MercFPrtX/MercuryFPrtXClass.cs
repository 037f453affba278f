// Stand-in for MercFPrtX.MercuryFPrtXClass, the COM driver of the Mercury fiscal registers.
// The driver reports failures by COM exceptions. No device is attached on this machine: every
// command throws the COM error of an absent device ("нет связи с ККМ"), so the driver takes its own
// error path. Only the members the driver calls.
using System.Runtime.InteropServices;

namespace MercFPrtX
{
    public class MercuryFPrtXClass
    {
        /// <summary>Код ошибки COM при отсутствии связи с ККМ.</summary>
        private const int NoConnection = unchecked((int)0x80004005);

        public int PortNum { get; set; }

        public int BaudRate { get; set; }

        public string Password { get; set; }

        public int CounterCount
        {
            get { throw Absent(); }
        }

        public TxMercEcrModel EcrModel
        {
            get { throw Absent(); }
        }

        public string SerialNumber
        {
            get { throw Absent(); }
        }

        public void Open()
        {
            throw Absent();
        }

        public void OpenDay(int cashierNumber, string cashierName, bool printReport, TxMercProtocol protocol)
        {
            throw Absent();
        }

        public void OpenFiscalDoc(TxMercOperType operType)
        {
            throw Absent();
        }

        public void CloseFiscalDoc()
        {
            throw Absent();
        }

        public void CancelFiscalDoc(bool print)
        {
            throw Absent();
        }

        public void AddHeaderLine(int number, int flags, int x, int line)
        {
            throw Absent();
        }

        public void AddOperInfo(TxMercOperInfo info, int flags, int x, int line)
        {
            throw Absent();
        }

        public void AddCustom(string text, int flags, int x, int line)
        {
            throw Absent();
        }

        public void AddItem(TxMercItemType itemType, decimal amount, bool isNet, int department, int code, int taxGroup,
            decimal quantity, int precision, int unitCode, string unitName, int flags, int x, int line, int width)
        {
            throw Absent();
        }

        public void AddDocAmountAdj(decimal amount, int percent, int taxGroup, int flags, int line, int x)
        {
            throw Absent();
        }

        public void AddTotal(int flags, int x, int line, int width)
        {
            throw Absent();
        }

        public void AddPay(TxMercPayType payType, decimal cash, decimal card, string info, int flags, int x, int line, int width)
        {
            throw Absent();
        }

        public void AddChange(int flags, int x, int line, int width)
        {
            throw Absent();
        }

        public void AddRegNumber(int flags, int x, int line)
        {
            throw Absent();
        }

        public void AddDateTime(int flags, int x, int line)
        {
            throw Absent();
        }

        public void AddDocNumber(int flags, int x, int line)
        {
            throw Absent();
        }

        public void AddReceiptNumber(int flags, int x, int line)
        {
            throw Absent();
        }

        public void AddSerialNumber(int flags, int x, int line)
        {
            throw Absent();
        }

        public void AddTaxPayerNumber(int flags, int x, int line)
        {
            throw Absent();
        }

        public void PrintNonFiscal(string text, bool first, bool last)
        {
            throw Absent();
        }

        public void XReport(int flags)
        {
            throw Absent();
        }

        public void ZReport(int flags)
        {
            throw Absent();
        }

        public decimal QueryCounter(int counter, bool all)
        {
            throw Absent();
        }

        public void FeedAndCut(int lines, bool cut)
        {
            throw Absent();
        }

        public void ExternalPulse(int port, int onTime, int offTime, int count)
        {
            throw Absent();
        }

        /// <summary>Ошибка COM устройства, которое не подключено.</summary>
        private static COMException Absent()
        {
            return new COMException("Нет связи с ККМ", NoConnection);
        }
    }
}
