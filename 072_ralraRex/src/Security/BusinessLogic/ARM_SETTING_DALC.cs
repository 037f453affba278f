/*
 * Data-access class that maps the ARM_SETTING business object to the ARM_SETTING table using a
 * GoodMapper.
 */
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Interfaces;

namespace ralraRex.Security.BusinessLogic
{
    public class ARM_SETTING_DALC : DALCBase
    {
	    public const string Table = "ARM_SETTING";

	    /// <summary>
	    /// Passes the business-object type, the table constant, and the name "ARM_SETTING" to
	    /// DALCBase.
	    /// </summary>
	    public ARM_SETTING_DALC ()
		    : base(typeof(ralraRex.Security.BusinessObjects.ARM_SETTING), Table, "ARM_SETTING" )
	    {
		    this.mapper = new GoodMapper();
	    }

    }
}
