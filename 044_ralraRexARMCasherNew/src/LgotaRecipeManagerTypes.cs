using System;
using ralraRex.ARMCasher.BusinessObjects;
using static ralraRex.ARMCasher.BusinessLogic.AppConfigurator;
using ralraRex.ARMCommon.Log;
using ralraRex.Hosts;

namespace ralraRex.ARMCasherNew
{
	#region Data classes	
	/// <summary>
	/// Описание ошибки запроса данных
	/// </summary>
	public class QueryRecipeException : Exception
	{
		private readonly LgotaRecipeStatus _status;

		/// <summary>
		/// Takes its message from the status note and keeps the status for Code and SeriaNumber.
		/// </summary>
		public QueryRecipeException(LgotaRecipeStatus status)
			: base(status.Note)
		{
			_status = status;
		}

		public LgotaRecipeStatusCode Code
		{
			get { return _status.Code; }
		}

		/// <summary>
		/// Серия рецепта (если известна)
		/// </summary>
		public string SeriaNumber
		{
			get { return _status.SeriaNumber; }
		}
	}

	/// <summary>
	/// Описание ошибки нехватки количества
	/// </summary>
	public class NotEnoughQtyException : Exception
	{
		private readonly LgotaRecipeAvailable _available;

		/// <summary>
		/// Carries the reservation answer so the caller can show what quantity is available.
		/// </summary>
		public NotEnoughQtyException(LgotaRecipeAvailable available, string message)
			: base(message)
		{
			_available = available;
		}

		public LgotaRecipeAvailable Available
		{
			get { return _available; }
		}
	}
	#endregion

	/// <summary>
	/// Pairs an input type with the decoder used for it.
	/// </summary>
	public class LgotaRecipeInputDescription
	{
		private readonly LgotaRecipeInput _inputType;
		private readonly BarcodeDecoder _decoder;

		public LgotaRecipeInputDescription(LgotaRecipeInput inputType, BarcodeDecoder decoder)
		{
			_inputType = inputType;
			_decoder = decoder;
		}

		/// <summary>
		/// Тип вводимых данных
		/// </summary>
		public LgotaRecipeInput InputType
		{
			get { return _inputType; }
		}

		/// <summary>
		///Декодер штрихкода
		/// </summary>
		public BarcodeDecoder Decoder
		{
			get { return _decoder; }
		}
	}
}
