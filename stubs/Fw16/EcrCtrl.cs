// Stand-in for the Fw16 library of the Pilot fiscal registers (EcrCtrl and the types the driver uses).
// No device is attached on this machine: connecting (Init) and every command fail as with an absent
// device (an IOException "нет связи с ККТ"), so the driver takes its own error path.
// Only the members the driver calls.
using System;
using System.IO;
using Fw16.Ecr;
using Fw16.Model;
using Fw16.Native;

namespace Fw16
{
    public class EcrCtrl
    {
        public EcrCtrl()
        {
            Service = new EcrService();
            Shift = new EcrShift();
            Info = new EcrInfoProvider();
            Commands = new CmdExecutor();
        }

        public EcrService Service { get; private set; }

        public EcrShift Shift { get; private set; }

        public EcrInfoProvider Info { get; private set; }

        public CmdExecutor Commands { get; private set; }

        /// <summary>Подключение к ККТ на COM-порту.</summary>
        public void Init(int port, int baudRate)
        {
            // The port and baud rate only go into the exception text; no serial port is opened,
            // whereas the library's Init connects to the register on that port.
            throw new IOException(string.Format("Нет связи с ККТ (COM{0}, {1})", port, baudRate));
        }

        /// <summary>Ошибка команды устройству, которое не подключено.</summary>
        internal static Exception Absent()
        {
            return new IOException("Нет связи с ККТ");
        }
    }

    public class EcrService
    {
        public void SetTender(int index, CmdExecutor.TenderInfo tender)
        {
            throw EcrCtrl.Absent();
        }

        public Document BeginReportFs(string operatorName)
        {
            throw EcrCtrl.Absent();
        }
    }

    public class EcrShift
    {
        public Receipt BeginReceipt(string operatorName, ReceiptKind kind, object parameters)
        {
            throw EcrCtrl.Absent();
        }

        public NonFiscalDocument BeginNonFiscal(CmdExecutor.NFDocType type, object parameters)
        {
            throw EcrCtrl.Absent();
        }

        public void PrintXReport()
        {
            throw EcrCtrl.Absent();
        }

        public void Open(string operatorName)
        {
            throw EcrCtrl.Absent();
        }

        public void Close(string operatorName)
        {
            throw EcrCtrl.Absent();
        }

        public ShiftInfo GetInfo()
        {
            throw EcrCtrl.Absent();
        }
    }

    public class ShiftInfo
    {
        public bool Opened { get; set; }
    }

    public class EcrInfoProvider
    {
        public GeneralStatus Status
        {
            get { throw EcrCtrl.Absent(); }
        }

        public DateTime Clock
        {
            get { throw EcrCtrl.Absent(); }
            set { throw EcrCtrl.Absent(); }
        }

        public EcrInfo EcrInfo
        {
            get { throw EcrCtrl.Absent(); }
        }

        public OfdStatus OfdStatus
        {
            get { throw EcrCtrl.Absent(); }
        }

        public decimal GetRegister(int number)
        {
            // The register number is ignored and no value is read, whereas the library returns the
            // value of that register from the device.
            throw EcrCtrl.Absent();
        }
    }

    public class EcrInfo
    {
        public string Id { get; set; }
    }

    public class OfdStatus
    {
        public uint MessageCount { get; set; }

        public DateTime DocumentDT { get; set; }
    }

    public class Document
    {
        public void Complete()
        {
            throw EcrCtrl.Absent();
        }
    }

    public class NonFiscalDocument
    {
        public void PrintText(string text)
        {
            throw EcrCtrl.Absent();
        }

        public void AddTender(Tender tender)
        {
            throw EcrCtrl.Absent();
        }

        public void Complete(CmdExecutor.DocEndMode mode)
        {
            throw EcrCtrl.Absent();
        }
    }
}
