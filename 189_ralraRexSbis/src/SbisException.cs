// Written for the build: the class was missing from the first commit. It carries the SBIS
// library's last error text.
using System;

namespace ralraRex.Sbis
{
	/// <summary>
	/// Ошибка, которую вернула библиотека СБИС.
	/// </summary>
	[Serializable]
	public class SbisException : Exception
	{
		public SbisException(string message)
			: base(message)
		{
		}
	}
}
