/*
 * Wraps another ILgotaRecipeService, forwarding each call unchanged and rethrowing any exception
 * as LgotaServiceException with the original as its inner exception. The exchangers can therefore
 * catch one type and read InnerException.Message for the cause. Each wrapper message names the
 * failed operation. The members the exchangers do not use on the local side (query, create, check,
 * delay, modify check and import-with-status) throw NotSupportedException instead of forwarding.
 */
using System;
using ralraRex.Hosts;
using ralraRex.DownloadManager.Common.LgotaRecipeServiceReference;

namespace ralraRex.DownloadManager.Common
{
	internal class LgotaRecipeService : ILgotaRecipeService
	{
		private readonly ILgotaRecipeService _service;

		public LgotaRecipeService(ILgotaRecipeService service)
		{
			_service = service;
		}

		/// <summary>
		/// Getter and setter are wrapped separately; ImportRecipes reads this before a batch and
		/// writes it after an accepted response, so a failed write surfaces as
		/// LgotaServiceException there.
		/// </summary>
		public DateTime LastExchangeDate
		{
			get
			{
				try
				{
					return _service.LastExchangeDate;
				}
				catch (Exception ex)
				{
					throw new LgotaServiceException("Ошибка при получении даты обмена", ex);
				}
			}
			set
			{
				try
				{
					_service.LastExchangeDate = value;
				}
				catch (Exception ex)
				{
					throw new LgotaServiceException("Ошибка при обновлении даты обмена", ex);
				}
			}
		}

		public void Import(string seriaNumber, string s)
		{
			try
			{
				_service.Import(seriaNumber, s);
			}
			catch (Exception ex)
			{
				throw new LgotaServiceException("Ошибка при импорте рецепта", ex);
			}
		}

		public void DeleteLocalRecipe(string seriaNumber)
		{
			try
			{
				_service.DeleteLocalRecipe(seriaNumber);
			}
			catch (Exception ex)
			{
				// Only this wrapper also writes the original exception to the console before
				// wrapping it.
				Console.WriteLine(ex);
				throw new LgotaServiceException("Ошибка при удалении рецепта", ex);
			}
		}

		public void UnReserve(string seriaNumber)
		{
			try
			{
				_service.UnReserve(seriaNumber);
			}
			catch (Exception ex)
			{
				throw new LgotaServiceException("Ошибка при снятии рецепта с резерва", ex);
			}
		}

		/// <summary>
		/// Arguments pass through unchanged; callers use DateTime.MinValue for whichever date they
		/// do not supply.
		/// </summary>
		public LgotaRecipeStatus[] GetInfo(LgotaRecipeStatus[] recieved, bool includeChanged, DateTime lastExchangeDate, DateTime saleDate)
		{
			try
			{
				return _service.GetInfo(recieved, includeChanged, lastExchangeDate, saleDate);
			}
			catch (Exception ex)
			{
				throw new LgotaServiceException("Ошибка при получении измененных рецептов", ex);
			}
		}

		public void Reserve(string seriaNumber)
		{
			try
			{
				_service.Reserve(seriaNumber);
			}
			catch (Exception ex)
			{
				throw new LgotaServiceException("Ошибка при резервировании рецепта", ex);
			}
		}

		public void UnReserveExpired()
		{
			try
			{
				_service.UnReserveExpired();
			}
			catch (Exception ex)
			{
				throw new LgotaServiceException("Ошибка при снятии просроченных рецептов с ожидания", ex);
			}
		}

		public void ReserveDelayed()
		{
			try
			{
				_service.ReserveDelayed();
			}
			catch (Exception ex)
			{
				throw new LgotaServiceException("Ошибка при резервировании отсроченных рецептов", ex);
			}
		}

		public LgotaRecipe[] RecipePatientRequest(LgotaRecipePatientParam patientParam)
		{
			try
			{
				return _service.RecipePatientRequest(patientParam);
			}
			catch (Exception ex)
			{
				throw new LgotaServiceException("Ошибка при получении рецептов пациента", ex);
			}
		}


		public void ImportRecipeReestr(string s)
		{
			try
			{
				_service.ImportRecipeReestr(s);
			}
			catch (Exception ex)
			{
				throw new LgotaServiceException("Ошибка при загрузке реестров рецептов", ex);
			}
		}


		/// <summary>
		/// These interface members throw NotSupportedException, so an exchanger that calls them on
		/// this wrapper fails instead of reaching the inner service.
		/// </summary>
		public LgotaRecipeStatus QueryRecipe(string seriaNumber, DateTime saleDate)
		{
            throw new NotSupportedException();
		}

        public void CreateRecipe(BarcodeRecipe recipe)
        {
            throw new NotSupportedException();
        }

        public string RecipeCheck(string seriaNumber, DateTime saleDate)
		{
			throw new NotSupportedException();
		}

		public void DelayRecipe(string seriaNumber, DateTime date, string contact)
		{
			throw new NotSupportedException();
		}

		public bool CanModifyRecipe(string seriaNumber)
		{
			throw new NotSupportedException();
		}

		public LgotaRecipeStatus ImportWithGetRecipeStatus(string seriaNumber, DateTime saleDate)
		{
			throw new NotSupportedException();
		}
	}
}
