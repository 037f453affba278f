/*
 * Holds one request's message text and a compressed-sending flag, extending RequestData with these
 * two settable values.
 */
using ralraRex.ARMCommon.IO;

namespace ralraRex.ARMCasher.EvleRia
{
    public class PriroRiaRequestData : RequestData
    {
        public bool CompressedSending { get; set; }

		public string Message { get; set; }

		public PriroRiaRequestData()
		{
			
		}

		/// <summary>
		/// Sets Message to the given text; CompressedSending stays false until set.
		/// </summary>
		public PriroRiaRequestData(string request)
		{
            Message = request;
		}
    }    
}
