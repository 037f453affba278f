/*
 * Declares how filter parameters combine and an internal contract that builds provider-specific
 * parameters and their parameter string.
 */
using System.Data;
using ralraRex.Common;
using ralraRex.Interfaces;

namespace ralraRex.Common.Params
{
	/// <summary>
	/// Defines relation among filter params
	/// </summary>
	public enum SqlParamRule {NoRule = -1, And = 0, Or = 1, AndNot = 2};

	internal interface IParamSetInternal
	{
		IDbDataParameter[] CreateParams(DbProvider p);
		string GetParameterString(DbProvider p, string alias);
	}
}
