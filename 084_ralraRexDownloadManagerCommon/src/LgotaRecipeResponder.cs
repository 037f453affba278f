/*
 * Resends local recipe statuses for recipes the remote service asks for again. Run fetches the
 * repeat list, turns each recipe into a LOADED status keyed by its seria and number, asks the
 * local service to fill in details, and sends the result back. This repeats until cancellation or
 * an empty or null list. All exceptions are caught and reported through Notify rather than
 * rethrown.
 */
using System;
using ralraRex.DownloadManager.Common.LgotaRecipeServiceReference;
using ralraRex.Hosts;

namespace ralraRex.DownloadManager.Common
{
	internal class LgotaRecipeResponder : ILgotaExchanger
	{
		private readonly LgotaExchange _lgotaExchange;
		private readonly RemoteLgotaRecipeService _remote;
		private readonly LgotaRecipeService _service;
		private readonly LgotaRecipeServiceSettings _settings;
        public event EventHandler<LgotaExchangeNotifyEventArgs> Notify;

		public LgotaRecipeResponder(LgotaExchange lgotaExchange,
			LgotaRecipeService service,
			RemoteLgotaRecipeService remote,
			LgotaRecipeServiceSettings settings)
		{
			_lgotaExchange = lgotaExchange;
			_service = service;
			_remote = remote;
			_settings = settings;
		}

		private void OnNotify(string message, params object[] args)
		{
			EventHandler<LgotaExchangeNotifyEventArgs> handler = Notify;
			if (handler != null)
			{
				handler(this, new LgotaExchangeNotifyEventArgs(message, args));
			}
		}

		/// <summary>
		/// Keeps input order and length, one status per recipe. Every status starts as LOADED; the
		/// actual state comes from the local GetInfo call. A recipe whose seria and number cannot
		/// be concatenated throws, ending the run.
		/// </summary>
		private LgotaRecipeStatus[] ConvertRecipes(Recipe[] recipes)
		{
			LgotaRecipeStatus[] statuses = new LgotaRecipeStatus[recipes.Length];
			for (int i = 0; i < recipes.Length; i++)
			{
				LgotaRecipeStatus status = new LgotaRecipeStatus();
				status.SeriaNumber = LgotaRecipeServiceUtils.ConcatSeriaNumber(recipes[i].Seria, recipes[i].Number);
				status.Code = LgotaRecipeStatusCode.LOADED;
				statuses[i] = status;
			}
			return statuses;
		}

		public string Name
		{
			get { return "Перевыгрузка рецептов"; }
		}

		public void Run()
		{
			try
			{
				while (!_lgotaExchange.CancelRun)
				{
					Recipe[] recipes = _remote.RecipeRequestRepeat() ?? new Recipe[0];
					if (recipes.Length == 0)
					{
						break;
					}
					LgotaRecipeStatus[] recieved = ConvertRecipes(recipes);
					// includeChanged false and MinValue dates limit the answer to the requested
					// recipes, without adding locally changed ones.
					LgotaRecipeStatus[] infos = _service.GetInfo(recieved, false, DateTime.MinValue, DateTime.MinValue);
					_remote.RecipeResponse(infos);
				}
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
                // Exceptions outside the two wrapper types are reported with message and stack
                // trace, plus the inner stack trace when present.
                OnNotify("{0}: {1}", string.Format("Ошибка: {0}\n{1}", ex.Message, ex.StackTrace), ex.InnerException != null ? ex.InnerException.StackTrace : string.Empty);
			}
		}
	}
}
