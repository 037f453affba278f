using System;
using System.Runtime.Serialization;

namespace ralraRex.Hosts
{
	/// <summary>
	/// Не удалось загрузить рецепт. Code and ImportMessage are the status the download manager
	/// reports for the recipe (without them: INVALID with the cause's message).
	/// </summary>
	[Serializable]
	public class LgotaRecipeImportException : Exception
	{
		public LgotaRecipeStatusCode Code { get; private set; }

		public string ImportMessage { get; private set; }

		public LgotaRecipeImportException(Exception innerException)
			: this(LgotaRecipeStatusCode.INVALID, innerException != null ? innerException.Message : null, innerException) { }

		public LgotaRecipeImportException(LgotaRecipeStatusCode code, string importMessage, Exception innerException)
			: base("Не удалось загрузить рецепт", innerException)
		{
			Code = code;
			ImportMessage = importMessage;
		}

		protected LgotaRecipeImportException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			Code = (LgotaRecipeStatusCode) info.GetValue("Code", typeof(LgotaRecipeStatusCode));
			ImportMessage = info.GetString("ImportMessage");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Code", Code);
			info.AddValue("ImportMessage", ImportMessage);
		}
	}
}
