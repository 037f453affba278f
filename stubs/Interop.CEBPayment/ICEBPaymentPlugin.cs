// Stand-in for Interop.CEBPayment.ICEBPaymentPlugin, the interface of the Credit Europe Bank
// terminal's COM plug-in. Only the members the pinpad part (051) calls; 0 is success.
namespace Interop.CEBPayment
{
    public interface ICEBPaymentPlugin
    {
        string portname { get; }

        int open();

        int close();

        int payment(int sum, int currency, ref string rrn, ref string authcode);

        int refund(int sum, int currency, ref string rrn, ref string authcode);

        string geterrstr(int code);

        void config();
    }
}
