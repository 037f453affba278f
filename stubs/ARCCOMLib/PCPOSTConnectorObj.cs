// Stand-in for ARCCOMLib.PCPOSTConnectorObj, the connection of the Ingenico (Arcus) terminal's COM
// library. No terminal is attached on this machine: every exchange ends without an answer from the
// host (no response code, no slip), the way the library answers when the terminal can't be reached.
namespace ARCCOMLib
{
    public class PCPOSTConnectorObj
    {
        /// <summary>Код возврата обмена при отсутствии связи с терминалом.</summary>
        public const int NoConnection = -1;

        /// <summary>
        /// Обмен с терминалом: терминала нет, ответ хоста не получен.
        /// </summary>
        public int Exchange(ref SAPacketObj inParam, ref SAPacketObj outParam, int timeout)
        {
            if (outParam == null)
                outParam = new SAPacketObj();
            outParam.OperationCode = inParam.OperationCode;
            outParam.ResponseCodeHost = string.Empty;
            outParam.TextResponse = "Нет связи с терминалом";
            outParam.Slip = string.Empty;
            return NoConnection;
        }
    }
}
