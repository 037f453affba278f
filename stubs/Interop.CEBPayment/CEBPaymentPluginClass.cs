// Stand-in for Interop.CEBPayment.CEBPaymentPluginClass, the Credit Europe Bank terminal's COM
// plug-in. No terminal is attached on this machine: the port doesn't open and every operation
// answers "no connection" (a non-zero code with its text), so the pinpad takes its error path.
namespace Interop.CEBPayment
{
    public class CEBPaymentPluginClass : ICEBPaymentPlugin
    {
        /// <summary>Код ошибки: терминал не подключён.</summary>
        public const int NoConnection = 1;

        public string portname { get; private set; }

        public int open()
        {
            return NoConnection;
        }

        public int close()
        {
            return NoConnection;
        }

        public int payment(int sum, int currency, ref string rrn, ref string authcode)
        {
            return NoConnection;
        }

        public int refund(int sum, int currency, ref string rrn, ref string authcode)
        {
            return NoConnection;
        }

        public string geterrstr(int code)
        {
            return code == 0 ? "Успешно" : code == NoConnection ? "Нет связи с терминалом" : "Ошибка " + code;
        }

        /// <summary>Назначение порта: портов с терминалом нет, порт не назначается.</summary>
        public void config()
        {
        }
    }
}
