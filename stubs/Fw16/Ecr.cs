// Part of the stand-in for the Fw16 library (Pilot fiscal registers): the receipt types of Fw16.Ecr.
// Only the members the driver calls; an absent device fails every command.
using Fw16.Model;
using Fw16.Native;

namespace Fw16.Ecr
{
    public enum GeneralStatus
    {
        Normal
    }

    public class Receipt
    {
        public void PrintText(string text)
        {
            throw EcrCtrl.Absent();
        }

        public ReceiptEntry NewItemCosted(string code, string name, decimal quantity, CmdExecutor.VatCodeType vat, decimal cost)
        {
            throw EcrCtrl.Absent();
        }

        public void AddEntry(ReceiptEntry entry)
        {
            throw EcrCtrl.Absent();
        }

        public void AddPayment(TenderCode code, decimal amount)
        {
            throw EcrCtrl.Absent();
        }

        public ReceiptResult Complete()
        {
            throw EcrCtrl.Absent();
        }

        /// <summary>Аннулирование открытого чека.</summary>
        public void Abort()
        {
            throw EcrCtrl.Absent();
        }
    }

    public class ReceiptEntry
    {
    }

    public class ReceiptResult
    {
        public ushort Number { get; set; }
    }
}
