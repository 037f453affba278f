using ralraRex.ActDisassembling.BusinessObjects;
using System;
using System.Data.SqlTypes;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.ActDisassembling.Client.Validation
{
	/// <summary>
	/// Валидация даты в акте расформирования
	/// </summary>
	internal class InvalidDateValidationError : BaseValidationError
	{
		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="InvalidDateValidationError"/>.
		/// </summary>
		/// <param name="obj">Акт расформирования</param>
		public InvalidDateValidationError(ACT_DISASSEMBLING obj)
		{
			if (DateEmpty(obj.DATE))
			{
				_message = "Не указана дата документа";
			}
		}

		/// <summary>
		/// Истина, если с датой <paramref name="dateTime"/> нельзя работать
		/// </summary>
		/// <param name="dateTime">Дата для проверки</param>
		public static bool DateEmpty(DateTime dateTime)
		{
			// The bounds are excluded too, so DateTime.MinValue from an unset field counts as
			// empty, and any date outside the SQL Server datetime range (1753 to 9999) is
			// rejected.
			return dateTime <= SqlDateTime.MinValue.Value || dateTime >= SqlDateTime.MaxValue.Value;
		}
	}
}
