/*
 * Loads document lists and attaches lot movement records to each document. GetList loads documents
 * through the base class and, when the load is not lazy and the main data access returns
 * references, fills each document's LotMovements. Movements are read and deleted through the
 * business logic registered under the lot movement name. They are filtered by item id, document id
 * and the document's table data id. Subclasses supply Process and CancelProcess.
 */
using System.Collections;
using ralraRex.Common.Params;
using ralraRex.Interfaces;

namespace ralraRex.Common
{
	/// <summary>
	/// Base business logic for documents that keep lot movements of their items.
	/// </summary>
	public abstract class DocumentBusinessLogicBase : BusinessLogicBase, IDocumentBL
	{
		protected DocumentBusinessLogicBase()
		{
		}

		public abstract void Process(long id);

		public abstract void CancelProcess(long id);

		public override IList GetList(IParamSet filterParams, bool lazyLoad)
		{
			IList list = base.GetList(filterParams, lazyLoad);
			if (!lazyLoad && mainDALC.ListWithRefs)
			{
				foreach (DocumentBusinessObject doc in list)
				{
					LoadLotMovements(doc);
				}
			}
			return list;
		}

		/// <summary>
		/// Deletes movements item by item; a document without items deletes nothing.
		/// </summary>
		public void DeleteLotMovements(DocumentBusinessObject doc)
		{
			BusinessLogicBase lotMovementBL = (BusinessLogicBase)BLProvider.Instance.GetBL("ralraRex.Server.Core.LOT_MOVEMENT_BL");
			foreach (BusinessObject docItem in doc.Items)
			{
				lotMovementBL.Delete(GetDocItemLotMovementParams(doc, docItem));
			}
		}

		private IParamSet GetDocItemLotMovementParams(DocumentBusinessObject doc, BusinessObject docItem)
		{
			return new ParamSet("ID_DOCUMENT_ITEM", docItem.ObjectId)
				.And("ID_DOCUMENT", doc.ObjectId)
				.And("ID_TABLE_DATA", doc.TableData);
		}

		/// <summary>
		/// Gives each loaded movement two new leading references, to the document and to its item,
		/// followed by its own. A movement with 3 references ends up with 5: index 0 the document,
		/// 1 the item, 2 to 4 the originals.
		/// </summary>
		public virtual void LoadLotMovements(DocumentBusinessObject doc)
		{
			BusinessLogicBase lotMovementBL = (BusinessLogicBase)BLProvider.Instance.GetBL("ralraRex.Server.Core.LOT_MOVEMENT_BL");
			ArrayList lotMovements = null;
			BusinessEntityReference docReference = new BusinessEntityReference("ID_DOCUMENT", "", doc.DocumentType, true, "MNEMOCODE", true, "ID_DOCUMENT");
			BusinessEntityReference docItemReference = new BusinessEntityReference("ID_DOCUMENT_ITEM", "", doc.DocumentType, true, "MNEMOCODE", true, "ID_DOCUMENT_ITEM");
			docItemReference.NeedLocalize = false;
			docReference.NeedLocalize = false;
			// The flag lives on the shared lot movement data access. The finally block sets it
			// back to false even if a query throws.
			lotMovementBL.mainDALC.ListWithRefs = true;
			try
			{
				foreach (BusinessObject docItem in doc.Items)
				{
					IList movements = lotMovementBL.GetList(GetDocItemLotMovementParams(doc, docItem));
					foreach (BusinessObject movement in movements)
					{
						BusinessEntityReferenceInstance docRefInstance = new BusinessEntityReferenceInstance(docReference);
						docRefInstance.RefObject = doc;
						BusinessEntityReferenceInstance docItemRefInstance = new BusinessEntityReferenceInstance(docItemReference);
						docItemRefInstance.RefObject = docItem;

						int count = 2;
						if (movement.References != null)
						{
							count += movement.References.Length;
						}
						IBusinessEntityReferenceInstance[] references = new IBusinessEntityReferenceInstance[count];
						references[0] = docRefInstance;
						references[1] = docItemRefInstance;
						for (int i = 2; i < count; i++)
						{
							references[i] = movement.References[i - 2];
						}
						movement.References = references;
					}

					if (lotMovements == null)
					{
						// The first item's result is cast to ArrayList and reused to gather later
						// results, so GetList must return an ArrayList. With no items,
						// LotMovements becomes null.
						lotMovements = (ArrayList)movements;
					}
					else
					{
						lotMovements.AddRange(movements);
					}
				}
			}
			finally
			{
				lotMovementBL.mainDALC.ListWithRefs = false;
			}
			doc.LotMovements = lotMovements;
		}
	}
}
