using System;
using System.Runtime.Serialization;

namespace ralraRex.Hosts
{
	/// <summary>
	/// Ошибка обращения сервиса льготных рецептов к региональному сервису (передаётся кассе через
	/// remoting; исходная ошибка — InnerException).
	/// </summary>
	[Serializable]
	public class RemoteLgotaServiceException : Exception
	{
		public RemoteLgotaServiceException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected RemoteLgotaServiceException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Региональный сервис не принял льготный рецепт: Payload — какие реквизиты рецепта он не
	/// нашёл в своих справочниках, RecipeCheck — его ответ проверки рецепта.
	/// </summary>
	[Serializable]
	public class LgotaRecipeWasNotUploadedException : Exception
	{
		public LgotaRecipeWasNotUploadedException(string recipeCheck, LgotaRecipeWasNotUploadedExceptionPayload payload)
			: base("Рецепт не загружен в региональный сервис" + (string.IsNullOrEmpty(recipeCheck) ? string.Empty : ": " + recipeCheck))
		{
			RecipeCheck = recipeCheck;
			Payload = payload ?? new LgotaRecipeWasNotUploadedExceptionPayload();
		}

		protected LgotaRecipeWasNotUploadedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			RecipeCheck = info.GetString("RecipeCheck");
			Payload = (LgotaRecipeWasNotUploadedExceptionPayload)info.GetValue("Payload", typeof(LgotaRecipeWasNotUploadedExceptionPayload));
		}

		public string RecipeCheck { get; private set; }

		public LgotaRecipeWasNotUploadedExceptionPayload Payload { get; private set; }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("RecipeCheck", RecipeCheck);
			info.AddValue("Payload", Payload);
		}
	}

	/// <summary>Какие реквизиты льготного рецепта региональный сервис нашёл (true) в справочниках.</summary>
	[Serializable]
	public class LgotaRecipeWasNotUploadedExceptionPayload
	{
		public bool PatientFound { get; set; }
		public bool LpuFound { get; set; }
		public bool DoctorFound { get; set; }
		public bool MkbFound { get; set; }
		public bool FundingSourceFound { get; set; }
		public bool ProgramFound { get; set; }
		public bool NosologyFound { get; set; }
		public bool PrivilegeCodeFound { get; set; }
		public bool ValidPeriodFound { get; set; }
		public bool PayPercentFound { get; set; }
		public bool TrnFound { get; set; }
		public bool MnnFound { get; set; }
		public bool CureformFound { get; set; }
	}
}
