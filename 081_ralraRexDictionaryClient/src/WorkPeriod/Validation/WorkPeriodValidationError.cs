/*
 * Builds a validation error whose message is the result of the server-side work-period check,
 * which is empty when the check raised no SQL error.
 */
using System.Collections.Generic;
using ralraRex.CommonEx.Base.Validation;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.WorkPeriod.Validation
{
    public class WorkPeriodValidationError : BaseValidationError
    {
        public WorkPeriodValidationError(IWorkPeriodValidatable validatable)
        {
            _message = new WorkPeriodSecurity_BL().Validate(validatable);
        }
    }
}
