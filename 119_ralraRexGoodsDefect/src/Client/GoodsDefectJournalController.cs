/*
 * Connects the goods defect journal grid to GOODS_DEFECT_ITEM_BL. It opens
 * GoodsDefectJournalItemForm for editing, loads and saves items through one business-logic
 * instance, and marks items as lockable under the GOODS_DEFECT resource code.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using ralraRex.GoodsDefect.Server;
using ralraRex.GoodsDefect.BusinessObjects;
using ralraRex.MetaData.Client;

namespace ralraRex.GoodsDefect.Client
{
    public class GoodsDefectJournalController : BaseObjectController
    {
        public GoodsDefectJournalController(IGridController controller)
            : base(controller)
        {

        }

        public override bool CanNavigate
        {
            get
            {
                return true;
            }
        }

        public override BaseForm EditForm
        {
            get
            {
                // A new form is built on every access.
                return new GoodsDefectJournalItemForm();
            }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return true;
        }

        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            // Insert ignores the row and passes Guid.Empty; Copy passes the row's id with the copy
            // flag true; every other mode passes the row's id with the flag false.
            return bl.Load(editMode == EEditMode.Insert ? Guid.Empty : dataRowItem.Guid, editMode == EEditMode.Copy);
        }

        GOODS_DEFECT_ITEM_BL bl = new GOODS_DEFECT_ITEM_BL();
       
        public override string LockResourceCode
        {
            get
            {
                return "GOODS_DEFECT";
            }
        }
        public override bool Lockable
        {
            get
            {
                return true;
            }
        }

        public override void Save(IBusinessObject item)
        {
            // The item is cast to GOODS_DEFECT_JOURNAL_ITEM, so any other object type throws
            // InvalidCastException.
            bl.Save((GOODS_DEFECT_JOURNAL_ITEM)item);
        }
    }
}
