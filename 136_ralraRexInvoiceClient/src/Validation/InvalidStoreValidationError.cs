/*
 * Validates the invoice's store in three ordered steps, and the first failing step sets the
 * message. The steps are: no store chosen; the contractor is not the own organization when
 * movement creation control is on; the contractor changed on a document that has already been
 * replicated. The last step asks the database through a single scalar SQL batch.
 */
using System;
using System.Data.SqlClient;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Client.Validation
{
    internal class InvalidStoreValidationError : BaseValidationError
    {
        public InvalidStoreValidationError(INVOICE invoice)
        {
            // Store id 0 means no store, and the later checks run only when a store is set.
            if (invoice.ID_STORE == 0)
            {
                _message = SysMessage.GetMessage("INVOICE_INVALID_STORE_VALIDATION_STORE");
            }
            else if (invoice.ID_CONTRACTOR > 0 && Utils.GetBool(SysOption.GetValue("ENABLE_MOVEMENT_CREATION_CONTROL")) && !new INVOICE_BL().IsContractorSelf(invoice.ID_CONTRACTOR))
            {
                // Reached only for a positive contractor id, when the option reads as true and
                // INVOICE_BL reports the contractor as not self.
                _message = SysMessage.GetMessage("INVOICE_INVALID_STORE_VALIDATION_IS_CONTRACTOR_SELF");
            }
            else if (IsContractorToHasBeenChanged8DocHasBeenReplicated(invoice.ID_INVOICE_GLOBAL, invoice.ID_CONTRACTOR))
            {
                // Reached when the earlier checks passed and the stored document was replicated
                // with another contractor.
                _message = SysMessage.GetMessage("INVOICE_INVALID_STORE_VALIDATION_HAS_BEEN_REPLICATED");
            }
        }

        /// <summary>
        /// Loads the saved invoice and the contractor of its saved store. It returns true only if
        /// that contractor differs from the new one and FN_IsDocHasBeenReplicated(2, id) returns 1.
        /// An invoice not yet in the database, or a store without a contractor (the &lt;&gt; with
        /// NULL is not true), gives IsNULL's 0 and so false.
        /// </summary>
        private static bool IsContractorToHasBeenChanged8DocHasBeenReplicated(Guid idDocGlobal, long idContractorNew)
        {
            object objRetVal = CustomDataService.ExecText(@"
          DECLARE @ID_INVOICE_GLOBAL_DB uniqueidentifier 
          DECLARE @ID_CONTRACTOR_DB bigint 
          DECLARE @RETURN int 

          SELECT TOP 1 
            @ID_INVOICE_GLOBAL_DB = I.ID_INVOICE_GLOBAL, 
            @ID_CONTRACTOR_DB = S.ID_CONTRACTOR 
            FROM INVOICE I
            LEFT JOIN STORE S ON I.ID_STORE = S.ID_STORE
            WHERE I.ID_INVOICE_GLOBAL = @idDocGlobal 

          IF @ID_INVOICE_GLOBAL_DB IS NOT NULL 
          BEGIN 
            IF @ID_CONTRACTOR_DB <> @idContractorNew AND DBO.FN_IsDocHasBeenReplicated( 2, @ID_INVOICE_GLOBAL_DB )=1 
              SET @RETURN = 1
          END

          SELECT IsNULL(@RETURN,0) as [RETURN] ",
              CustomDataService.CreateNullableSqlParameter("@idDocGlobal", System.Data.SqlDbType.UniqueIdentifier, idDocGlobal),
              CustomDataService.CreateNullableSqlParameter("@idContractorNew", System.Data.SqlDbType.BigInt, idContractorNew)).AsScalar();


            // The scalar 0 or 1 is converted to false or true.
            return Utils.GetBool(objRetVal);
        }

    }
}
