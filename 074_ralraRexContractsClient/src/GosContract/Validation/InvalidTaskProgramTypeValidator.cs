/*
 * Sets a message when no store link of the contract's task program matches the document's store
 * and the contract's type. This happens only while the INCLUDE_CONTROL_CP system option is on.
 * Otherwise, or for a null contract, the message stays null.
 */
using System;
using System.Linq;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Contracts.Server;
using ralraRex.Contracts.Interfaces;
using ralraRex.CommonEx;

namespace ralraRex.Contracts.Client.GosContract.Validation
{
	internal static class InvalidTaskProgramTypeValidator
    {
	    public static void GetMessage(GOS_CONTRACT contract, IGosContractDoc doc, out string message)
	    {
		    message = null;
		    if (contract == null) return;

		    var include = MetaData.Core.Utils.GetBool(SysOption.GetValue("INCLUDE_CONTROL_CP"));

		    IStoreToGosContractDataManager dataManager = new StoreToGosContractDataManager(null);
		    var result = dataManager.GetByTaskProgram(contract.ID_TASK_PROGRAM)
		                  .FirstOrDefault(s => s.StoreId == doc.IdStore && (s.GosContractTypeIdGlobal == Guid.Empty || s.GosContractTypeIdGlobal == contract.ID_GOS_CONTRACT_TYPE_GLOBAL));

		    if (include && (result == null))
		    {
			    message = SysMessage.GetMessage("GOS_CONTRACT_INVALID_TASK_PROGRAM_TYPE_VALIDATION");
		    }
	    }
    }
}
