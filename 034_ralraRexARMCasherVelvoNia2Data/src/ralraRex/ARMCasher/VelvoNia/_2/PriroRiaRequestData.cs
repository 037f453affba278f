/*
 * Holds one outgoing request as a RequestData subtype, pairing the message body with a flag for
 * compressed sending.
 */
using ralraRex.ARMCommon.IO;

namespace ralraRex.ARMCasher.VelvoNia._2
{
    public class PriroRiaRequestData : RequestData
    {
        /// <summary>
        /// 是否压缩发送消息
        /// </summary>
        public bool CompressedSending { get; set; }

        /// <summary>
        /// 发送报文的包体内容
        /// </summary>
        public string Message { get; set; }

        public PriroRiaRequestData() { }

        /// <summary>
        /// Sets only Message, so CompressedSending keeps its default of false.
        /// </summary>
        public PriroRiaRequestData(string request)
        {
            this.Message = request;
        }
    }
}
