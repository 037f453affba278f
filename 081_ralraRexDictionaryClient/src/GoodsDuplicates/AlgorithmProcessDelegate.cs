/*
 * A delegate that takes two strings and returns a decimal result.
 */
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.GoodsDuplicates
{
	public delegate decimal AlgorithmProcessDelegate(string string1, string string2);
}
