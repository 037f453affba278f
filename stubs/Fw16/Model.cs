// Part of the stand-in for the Fw16 library (Pilot fiscal registers): Fw16.Model and Fw16.Native
// (CmdExecutor and its types), Fs.Native.TaxationType. Only the members the driver names.
namespace Fw16.Model
{
    public enum ReceiptKind
    {
        Sales,
        Returns
    }

    public enum TenderCode
    {
        Cash,
        BankCard1,
        CorporatedCard
    }

    public class Tender
    {
        public Fw16.Native.CmdExecutor.TenderCode Code { get; set; }

        public decimal Amount { get; set; }
    }
}

namespace Fw16.Native
{
    public class CmdExecutor
    {
        public enum TenderType
        {
            Cash,
            BankCard1,
            CorporatedCard
        }

        public enum TenderCode
        {
            Cash
        }

        public enum VatCodeType
        {
            VAT0,
            VAT10,
            VAT18
        }

        public enum NFDocType
        {
            Free,
            Income,
            Pay
        }

        public enum DocEndMode
        {
            FullCut
        }

        public enum DrawerState
        {
            OPEN
        }

        public class TenderInfo
        {
            public TenderType Mode { get; set; }

            public string Name { get; set; }
        }

        public DrawerState CmdGetDrawerState(int drawer)
        {
            // Both commands here throw whatever EcrCtrl.Absent returns without reaching a device,
            // whereas the real executor sends the command to the register.
            throw EcrCtrl.Absent();
        }

        public void CmdOpenDrawer(int drawer)
        {
            throw EcrCtrl.Absent();
        }
    }
}

namespace Fs.Native
{
    public enum TaxationType
    {
        Common
    }
}
