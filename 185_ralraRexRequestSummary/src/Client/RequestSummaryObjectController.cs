/*
 * Controller for summary requests, built on the request controller. It opens editing in a
 * RequestSummaryForm, refuses copy mode, and adds a store reminder feature that reads and writes
 * the request's ID_STORE. Loads in any other mode go to the base Load with an extra true argument.
 */
using ralraRex.CommonEx.Base;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Request.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Request.Client;

namespace ralraRex.Request.Summary.Client
{
	public class RequestSummaryObjectController : RequestObjectController
	{
		public RequestSummaryObjectController(IGridController gridController) : base(gridController)
		{
			AddFeature(new StoreReminderFeatureRequestSummary());
		}
		public override BaseForm EditForm
		{
			// A new form instance is created on every access.
			get { return new RequestSummaryForm(); }
		}

		public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
		{
			if (editMode == EEditMode.eCopy)
			{
				throw new System.InvalidOperationException("Нельзя копировать сводную заявку");
			}
			else
			{
				return base.Load(dataRowItem, true, editMode);
			}
		}

		internal class StoreReminderFeatureRequestSummary : StoreReminderFeature
		{
			/// <summary>
			/// storeTypeCheckMode is ignored here, and the cast throws InvalidCastException if the
			/// edit object is not a REQUEST.
			/// </summary>
			protected override long GetStore(object editObject, int storeTypeCheckMode)
			{
				return ((REQUEST)editObject).ID_STORE;
			}

			protected override void SetStore(object editObject, int storeTypeCheckMode, long idStore)
			{
				((REQUEST)editObject).ID_STORE = idStore;
			}

			protected override int DocumentTypeId
			{
				get { return 25; }
			}

			protected override string Mnemocode
			{
				get { return "REQUEST_SUMMARY"; }
			}
		}
	}

}
