/*
 * Grid action that processes a saved act. It locks the row's GUID and loads the act together with
 * its state contract. It then validates the act in processing mode. Only if validation passes does
 * it call Process, clear the current reserve and refresh the row. A failed validation leaves the
 * act unchanged, and the lock is released in every case.
 */
namespace ralraRex.ActDisassembling.Client
{
    using ralraRex.ActDisassembling.BusinessObjects;
    using ralraRex.ActDisassembling.Server;
    using ralraRex.CommonEx.Base.ObjectController;
    using ralraRex.CommonEx.Base.Validation;
    using ralraRex.Contracts.Client.GosContract.BusinessObject;
    using ralraRex.Contracts.Client.GosContract.Client;
    using ralraRex.Gardelia;
    using ralraRex.MetaData;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using System.Data;
    using System.Runtime.CompilerServices;

    internal class ActDisassemblingSetProcAction : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            ACT_DISASSEMBLING_BL2 bl = new ACT_DISASSEMBLING_BL2();
            MetaBindableLock bindableLock = new MetaBindableLock("ACT_DIS", gridController.RowGuid(row));
            bindableLock.Lock();
            try
            {
                ACT_DISASSEMBLING item = (ACT_DISASSEMBLING)bl.Load(gridController.RowId(row));
            
                GOS_CONTRACT gosContract = new GosContractController().Load(item.ID_GOS_CONTRACT);
                GosContractDocValidator gosContractDocValidator = new GosContractDocValidator();
                // LoadComplete runs on the loaded act before any check, so the validator sees the
                // object as this call leaves it.
                new DocumentReserveFeature().LoadComplete(item, false, EEditMode.Edit);
            
                // true selects processing mode: the KIZ item check becomes an error instead of a
                // warning, and the contract validator runs with processing set.
                ActDisassemblingValidator validator = new ActDisassemblingValidator(true);
                item.ValidateItem = delegate(object sender, ValidationArgs e)
                {
                    validator.ValidateItem(item, gosContract, gosContractDocValidator, e);
                };
                // When Validate returns false, nothing is processed and only the finally block
                // runs.
                if (validator.Validate(item, gosContract, gosContractDocValidator))
                {
                    bl.Process(gridController.RowGuid(row));
                    // The reserve is cleared only after Process has returned, and by the same row
                    // GUID.
                    new DocumentReserve().ClearCurrentReserve(gridController.RowGuid(row));
                    gridController.RefreshRow(gridController.RowId(row));
                }
            }
            finally
            {
                bindableLock.Unlock();
            }
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return ((row != null) && (row["DOCUMENT_STATE"].ToString() == "SAVE"));
        }
    }
}
