/*
 * Bit flags choosing which components a node runs; flags combine, e.g. 5 = Master|Bitrix.
 */
using System;

namespace ralraRex.EShop.Service.Parameters
{
	[Flags]
	public enum NodeType
	{
		None = 0,
		Master = 1,
		Slave = 2,
		Bitrix = 4
	}
}
