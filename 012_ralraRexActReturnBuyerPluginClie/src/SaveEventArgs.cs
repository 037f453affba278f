/*
 * Carries a return-to-buyer document and two flags, New and Saved, to event handlers; the shorter
 * constructors chain to the three-argument one and default both flags to false.
 */
using System;
using ralraRex.ActReturnBuyerPlugin.BusinessObjects;

namespace ralraRex.ActReturnBuyerPlugin.Client {
	public class SaveEventArgs : System.EventArgs {
		private bool _saved;
		public SaveEventArgs(MV_ACT_RETURN_TO_BUYER doc):this(doc, false){}
		public SaveEventArgs(MV_ACT_RETURN_TO_BUYER doc, bool isNew):this(doc, isNew, false){}
		public SaveEventArgs(MV_ACT_RETURN_TO_BUYER doc, bool isNew, bool isSaved) {
			Document = doc;
			New = isNew;
			Saved = isSaved;
		}

		private MV_ACT_RETURN_TO_BUYER _document;
		public MV_ACT_RETURN_TO_BUYER Document {
			get { return _document; }
			set { _document = value; }
		}
		public bool Saved {
			get { return _saved; }
			set { _saved = value; }
		}

		private bool _new;
		public bool New {
			get { return _new; }
			set { _new = value; }
		}
	}
}
