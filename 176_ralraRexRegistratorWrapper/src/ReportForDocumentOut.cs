/*
 * Carries one outgoing document and its marks into MakeRegistrationOfDisposalByDocumentsRequisites
 * and back. The caller fills the header fields and each Mark's Id, value and
 * Numerator/Denominator; the driver writes back per-mark check codes, IsSuccess and ErrorMessage,
 * and may shorten Number.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.RegistratorWrapper
{
	public class ReportForDocumentOut
	{
		#region Инициализаия

		public ReportForDocumentOut()
		{
		}

		#endregion

		#region Свойства

		public Guid DocumentIdGlobal { get; set; }
		public Guid ChequeIdGlobal { get; set; }
		public int Type { get; set; }
		public string Code { get; set; }
		public string CodeName { get; set; }
		public DateTime Date { get; set; }
		public string Series { get; set; }
		public string Number { get; set; }
		/// <summary>
		/// Each Mark.Id must be unique, because it keys both the request dictionary and the lookup
		/// in the reply.
		/// </summary>
		public List<Mark> Marks { get; set; }
		public bool IsSuccess { get; set; }
		public string ErrorMessage { get; set; }

		#endregion

		#region Методы

		public class Mark
		{
			public int Id { get; set; }
			public Guid IdKizMarkGlobal { get; set; }
			public Guid IdChequeItemGlobal { get; set; }
			public Guid IdCashSessionGlobal { get; set; }
			public Guid IdKizGlobal { get; set; }
			public string MarkValue { get; set; }
			public string Numerator { get; set; }
			public string Denominator { get; set; }
			public string GoodsName { get; set; }

			public Guid IdDocumentGlobal { get; set; }
			public Guid IdDocumentItemGlobal { get; set; }

			/// <summary>
			/// These fields are filled from the registrator's reply and stay at their defaults
			/// until a registration has run.
			/// </summary>
			public int DeviceError { get; set; }
			public int FlcError { get; set; }
			public int LocalCheckStatus { get; set; }
			public bool SaleAllowed { get; set; }
			public int OnlineCheckStatus { get; set; }
			public int OnlineCheckError { get; set; }
			public int RegistrationStatus { get; set; }
			public int State { get; set; }
		}

		#endregion
	}
}
