/*
 * Adapts three generic document features to the disassembling act by casting the untyped edit
 * object to ACT_DISASSEMBLING. The optimistic-lock feature reads the timestamp by the document's
 * global id, the store reminder reads and writes ID_STORE, and change monitoring routes its
 * update, validate and save steps back into the owning form.
 */
using System.Windows.Forms;
using ralraRex.ActDisassembling.BusinessObjects;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.MetaData.Core;

namespace ralraRex.ActDisassembling.Client
{
    partial class FrmDisassemblingNew
    {
        private class OptimisticLockDocumentFeatureDisassembling : OptimisticLockDocumentFeature
        {
            /// <summary>
            /// The cast is unchecked, so passing anything other than ACT_DISASSEMBLING throws
            /// InvalidCastException.
            /// </summary>
            public override long LoadTimestamp(object editObject) => GetTimestamp(((ACT_DISASSEMBLING)editObject).ID_ACT_DISASSEMBLING_GLOBAL);
        }

        internal class StoreReminderFeatureDisassembling : StoreReminderFeature
        {
            protected override long GetStore(object editObject, int storeTypeCheckMode) => ((ACT_DISASSEMBLING)editObject).ID_STORE;
            protected override void SetStore(object editObject, int storeTypeCheckMode, long idStore) => ((ACT_DISASSEMBLING)editObject).ID_STORE = idStore;
            /// <summary>
            /// The value 6 matches the DocumentTypeId set on ctrlStore, so the reminder and the
            /// store picker use the same type.
            /// </summary>
            protected override int DocumentTypeId => 6;
            protected override string Mnemocode => "DISASSEMBLING";
        }

        private class DisassemblingMonitorChangesFeature : MonitorChangesFeature
        {
            protected override void UpdateEditingObject(Form editingForm, object editObject) => ((FrmDisassemblingNew)editingForm).Control2Object((ACT_DISASSEMBLING)editObject);
            protected override bool ValidateEditingObject(Form editingForm, object editObject) => ((FrmDisassemblingNew)editingForm).ValidateObject((ACT_DISASSEMBLING)editObject);
            protected override void SaveEditingObject(Form editingForm, object editObject) => ((FrmDisassemblingNew)editingForm).Save((ACT_DISASSEMBLING)editObject);
        }
    }
}
