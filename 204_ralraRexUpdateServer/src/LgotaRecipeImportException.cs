using System;
using System.Runtime.Serialization;

namespace ralraRex.UpdateServer
{
	/// <summary>
	/// Не удалось загрузить рецепт.
	/// </summary>
	[Serializable]
	public class LgotaRecipeImportException : Exception
	{
		public LgotaRecipeImportException(Exception innerException) : base("Не удалось загрузить рецепт", innerException) { }

		protected LgotaRecipeImportException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
