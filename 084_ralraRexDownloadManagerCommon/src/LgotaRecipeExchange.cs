/*
 * Pulls recipes from a remote service in batches, imports each one locally as XML, optionally
 * reserves it, and reports the resulting statuses back to the remote side. Run checks a settings
 * flag, then RecipeExchange optionally releases expired reservations and reserves delayed recipes
 * before ImportRecipes loops until cancellation, an empty info set or a rejected response. Import
 * and Reserve share one static lock, so these local writes are serialized across all instances.
 * They also turn service failures into status objects plus a notification instead of throwing. The
 * public query methods hand single-recipe lookups to the remote service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ralraRex.DownloadManager.Common.LgotaRecipeServiceReference;
using ralraRex.Hosts;

namespace ralraRex.DownloadManager.Common
{
	internal class LgotaRecipeExchange : ILgotaExchanger
	{
		private readonly LgotaExchange _lgotaExchange;
		private readonly RemoteLgotaRecipeService _remoteLgotaRecipe;
		private readonly LgotaRecipeService _service;
		private readonly LgotaRecipeServiceSettings _settings;
        /// <summary>
        /// Static, so Import and Reserve calls from any instance of this class never overlap.
        /// </summary>
        private static readonly object ImportLock = new object();
		public event EventHandler<LgotaExchangeNotifyEventArgs> Notify;
		public LgotaRecipeExchange(LgotaExchange lgotaExchange,
			LgotaRecipeService service,
			RemoteLgotaRecipeService remoteLgotaRecipe,
			LgotaRecipeServiceSettings settings)
		{
			_lgotaExchange = lgotaExchange;
			_service = service;
			_remoteLgotaRecipe = remoteLgotaRecipe;
			_settings = settings;
		}

		/// <summary>
		/// Uses the code and import message of an inner LgotaRecipeImportException when there is
		/// one; any other inner exception yields code INVALID with that exception's message as the
		/// note.
		/// </summary>
		private LgotaRecipeStatus GetStatusFromServiceException(string seriaNumber, LgotaServiceException ex)
		{
			LgotaRecipeImportException importException = ex.InnerException as LgotaRecipeImportException;
		    var message = importException != null ? importException.ImportMessage : ex.InnerException.Message;
 		    var code = importException != null ? importException.Code : LgotaRecipeStatusCode.INVALID;
		    return LgotaRecipeStatus.Create(seriaNumber, code, message);
		}

		/// <summary>
		/// Returns false when concatenation throws or gives null or empty; ImportRecipes then skips
		/// the recipe, so it gets no status in the response.
		/// </summary>
		private bool TryGetSeriaNumberFromRecipe(Recipe recipe, out string seriaNumber)
		{
			seriaNumber = null;
			try
			{
				seriaNumber = LgotaRecipeServiceUtils.ConcatSeriaNumber(recipe.Seria, recipe.Number);
				return !string.IsNullOrEmpty(seriaNumber);
			}
			catch (Exception)
			{
				return false;
			}
		}

	    /// <summary>
	    /// Serializes the recipe with XmlSerializer and passes the text to the local Import;
	    /// success gives LOADED. LgotaServiceException becomes a status via
	    /// GetStatusFromServiceException, while any other exception leaves the lock and propagates.
	    /// </summary>
	    private LgotaRecipeStatus Import(string seriaNumber, Recipe recipe)
		{
		    lock (ImportLock)
		    {
		        try
		        {
		            string recipeRaw;
		            using (var writer = new StringWriter())
		            {
		                var serialazer = new XmlSerializer(typeof (Recipe), "http://tempuri.org/");
		                serialazer.Serialize(writer, recipe);
		                recipeRaw = writer.ToString();
		                _service.Import(seriaNumber, recipeRaw);
		            }
		            return LgotaRecipeStatus.Create(seriaNumber, LgotaRecipeStatusCode.LOADED);
		        }
		        catch (LgotaServiceException ex)
		        {
		            LgotaRecipeStatus status = GetStatusFromServiceException(seriaNumber, ex);
		            OnNotify("{0}: {1}", ex.Message, status.Note);
		            return status;
		        }
		    }
		}

	    /// <summary>
	    /// Same pattern as Import: success gives RESERVED with a null note, and a
	    /// LgotaServiceException becomes a status plus notification.
	    /// </summary>
	    private LgotaRecipeStatus Reserve(string seriaNumber)
	    {
	        lock (ImportLock)
	        {
	            try
	            {
	                _service.Reserve(seriaNumber);
	                return LgotaRecipeStatus.Create(seriaNumber, LgotaRecipeStatusCode.RESERVED, null);
	            }
	            catch (LgotaServiceException ex)
	            {
	                LgotaRecipeStatus status = GetStatusFromServiceException(seriaNumber, ex);
	                OnNotify("{0}: {1}", ex.Message, status.Note);
	                return status;
	            }
	        }
	    }

	    /// <summary>
	    /// A null remote result gives NOT_FOUND. Non-blank trimmed Invalid text gives INVALID with
	    /// that text as the note, for example "  " trims to empty and is imported. Otherwise the
	    /// recipe already fetched is passed on, so it is not queried again.
	    /// </summary>
	    public LgotaRecipeStatus QueryRecipe(string seriaNumber, DateTime saleDate)
		{
			Recipe recipe = _remoteLgotaRecipe.QueryRecipe(seriaNumber, saleDate);
			if (recipe == null)
			{
				return LgotaRecipeStatus.Create(seriaNumber, LgotaRecipeStatusCode.NOT_FOUND, null);
			}
			string invalidStatus = (recipe.Invalid ?? string.Empty).Trim();
			if (string.IsNullOrEmpty(invalidStatus))
			{
				return ImportWithGetRecipeStatus(seriaNumber, saleDate, recipe);
			}
			return LgotaRecipeStatus.Create(seriaNumber, LgotaRecipeStatusCode.INVALID, invalidStatus);
		}

		/// <summary>
		/// Only a null recipe triggers a remote query. The single import status is enriched by
		/// GetInfo without changed records or a last-exchange date, sent to the remote side, and
		/// element 0 is returned, so GetInfo is expected to return at least one status.
		/// </summary>
		public LgotaRecipeStatus ImportWithGetRecipeStatus(string seriaNumber, DateTime saleDate, Recipe recipe = null)
		{
			if (recipe == null)
			{
				recipe = this._remoteLgotaRecipe.QueryRecipe(seriaNumber, saleDate);
			}
			LgotaRecipeStatus status = this.Import(seriaNumber, recipe);
			LgotaRecipeStatus[] statuses = this._service.GetInfo(new LgotaRecipeStatus[] { status }, false, DateTime.MinValue, saleDate);
			this._remoteLgotaRecipe.RecipeResponse(statuses);
			return statuses[0];
		}

		/// <summary>
		/// A null reply becomes empty. Only the first '|'-separated field is compared:
		/// "RES_ANOTHER_AP|x" returns empty, while "OK|x" returns "OK|x" unchanged.
		/// </summary>
		public string RecipeCheck(string seriaNumber, DateTime saleDate)
		{
			string returnString = (_remoteLgotaRecipe.RecipeCheck(seriaNumber, saleDate) ?? string.Empty).Trim();
			return returnString.Split('|')[0].Trim() == "RES_ANOTHER_AP"
				? string.Empty
				: returnString;
		}

		public Recipe[] RecipePatientRequest(RecipeRequest2 patientParam)
		{
			return _remoteLgotaRecipe.RecipePatientRequest(patientParam);
		}

		/// <summary>
		/// The remote call signals success with a null or empty string; any other text is wrapped
		/// in the thrown message.
		/// </summary>
		public void DelayRecipe(string seriaNumber, DateTime date)
		{
			string result = _remoteLgotaRecipe.DelayRecipe(seriaNumber, date);
			if (!string.IsNullOrEmpty(result))
			{
				throw new Exception(string.Format("Не удалось поставить рецепт на отсроченное обслуживание: {0}", result));
			}
		}

		public bool CanModifyRecipe(string seriaNumber)
		{
			return _remoteLgotaRecipe.CanModifyRecipe(seriaNumber);
		}


		/// <summary>
		/// Order is release expired, reserve delayed, then import, each reservation step gated by
		/// RecipeReserve. An exception from an earlier step skips the later ones for this run and
		/// is reported, not rethrown.
		/// </summary>
		private void RecipeExchange()
		{
			try
			{
				if (_settings.RecipeReserve)
				{
					_service.UnReserveExpired();
				}
				if (_settings.RecipeReserve)
				{
					_service.ReserveDelayed();
				}
				ImportRecipes();
			}
			catch (LgotaServiceException ex)
			{
				OnNotify("{0}: {1}", ex.Message, ex.InnerException.Message);
			}
			catch (RemoteLgotaServiceException ex)
			{
				OnNotify("{0}: {1}", ex.Message, ex.InnerException.Message);
			}
			catch (Exception ex)
			{
				OnNotify("{0}: {1}", string.Format("Ошибка: {0}\n{1}", ex.Message, ex.StackTrace), ex.InnerException != null ? ex.InnerException.StackTrace : string.Empty);
			}
		}

		private void ImportRecipes()
		{
			while (!_lgotaExchange.CancelRun)
			{
				Recipe[] recipes = _remoteLgotaRecipe.RecipeRequest();
				List<LgotaRecipeStatus> statuses = new List<LgotaRecipeStatus>();
				foreach (Recipe recipe in recipes ?? new Recipe[0])
				{
					string seriaNumber;
					LgotaRecipeStatus status;
					if (TryGetSeriaNumberFromRecipe(recipe, out seriaNumber))
					{
						// A recipe sold by another drugstore (non-empty DrugstoreSoldId different
						// from ClientId) has its local reservation released before import, and its
						// local copy deleted after it.
						if (!string.IsNullOrEmpty(recipe.DrugstoreSoldId) && recipe.DrugstoreSoldId != _settings.ClientId)
						{
							_service.UnReserve(seriaNumber);
							status = Import(seriaNumber, recipe);
							_service.DeleteLocalRecipe(seriaNumber);
						}
						else
						{
							status = Import(seriaNumber, recipe);
						}

						// Only recipes that loaded and are unsold or sold by this client are
						// reserved, and only when RecipeReserve is on; a failed reservation
						// replaces the LOADED status.
						if (status.Code == LgotaRecipeStatusCode.LOADED && _settings.RecipeReserve
							&& (string.IsNullOrEmpty(recipe.DrugstoreSoldId) || recipe.DrugstoreSoldId == _settings.ClientId))
						{
							status = Reserve(seriaNumber);
						}

						statuses.Add(status);
					}
				}
				DateTime date = _service.LastExchangeDate;
				// With includeChanged true, GetInfo adds local changes since the stored date to
				// this batch's statuses; an empty result means nothing to report and ends the
				// loop.
				List<LgotaRecipeStatus> infos = new List<LgotaRecipeStatus>(_service.GetInfo(statuses.ToArray(), true, date, DateTime.MinValue));
				if (infos.Count == 0)
				{
					break;
				}
				bool result = _remoteLgotaRecipe.RecipeResponse(infos.ToArray());
				// The date is taken from the first status only and is stored only when the remote
				// side accepted the response, so a rejected batch is resent on the next exchange.
				DateTime dateKey = infos[0].ExchangeDate;
				if (result && dateKey > DateTime.MinValue)
				{
					_service.LastExchangeDate = dateKey;
				}
				else
				{
					// Leaves the loop when the response was rejected or the first status carries
					// no date, so one bad batch stops the whole run.
					break;
				}
			}
		}

		/// <summary>
		/// Copying the delegate first means a handler removed between the null check and the call
		/// cannot cause a null invocation.
		/// </summary>
		private void OnNotify(string message, params object[] args)
		{
			EventHandler<LgotaExchangeNotifyEventArgs> handler = Notify;
			if (handler != null)
			{
				handler(this, new LgotaExchangeNotifyEventArgs(message, args));
			}
		}

		public void CreateRecipe(BarcodeRecipe recipe)
		{
			_remoteLgotaRecipe.CreateRecipe(recipe);
		}

		public string Name
		{
			get { return "Recipe"; }
		}

		public void Run()
		{
			// When the RecipeExchange setting is off, Run does nothing and raises no notification.
			if (CanExchange)
			{
				RecipeExchange();
			}
		}

		public bool CanExchange
		{
			get { return _settings.RecipeExchange; }
		}
	}
}
