
/*
 * Extends LABEL_PRINT_LOT with a Processed flag and a STORE_TO_NAME text, both plain stored values
 * with no further logic.
 */
namespace ralraRex.LabelPrinting.BusinessObjects
{
	public class LABEL_PRINT_LOT_MOVEMENT : LABEL_PRINT_LOT
	{
		private bool processed;
		public bool Processed
		{
			get { return processed; }
			set { processed = value; }
		}
	    private string _storeToName;
        public string STORE_TO_NAME
        {
            get { return _storeToName; }
            set { _storeToName = value; }
        }

	}

}
