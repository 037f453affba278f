/*
 * Downloads recipe registries from the remote service in batches and imports each one into the
 * local service as XML. Run repeats the request until cancellation or a null or empty batch.
 * Unlike the recipe exchanger, it checks no settings flag. The two wrapper exception types stop
 * the run and are reported through Notify; any other exception propagates to the caller.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using ralraRex.DownloadManager.Common.LgotaRecipeServiceReference;
using ralraRex.Hosts;

namespace ralraRex.DownloadManager.Common
{
	internal class LgotaRecipeReestrExchange : ILgotaExchanger
	{
		private readonly BaseDownloadManagerService _lgotaExchange;
		private readonly RemoteLgotaRecipeService _remote;
		private readonly ILgotaRecipeService _service;
		private readonly LgotaRecipeServiceSettings _settings;

		public event EventHandler<LgotaExchangeNotifyEventArgs> Notify;

		public LgotaRecipeReestrExchange(BaseDownloadManagerService lgotaExchange,
			ILgotaRecipeService service,
			RemoteLgotaRecipeService remote,
			LgotaRecipeServiceSettings settings)
		{
			_lgotaExchange = lgotaExchange;
			_service = service;
			_remote = remote;
			_settings = settings;
		}

		/// <summary>
		/// Serializes with the same XmlSerializer namespace as recipe import; a failure in the
		/// local service surfaces as LgotaServiceException and ends Run.
		/// </summary>
		private void ImportRecipeReestr(RecipeReestr recipeReestr)
		{
			using (var writer = new StringWriter())
			{
				var serialazer = new XmlSerializer(typeof(RecipeReestr), "http://tempuri.org/");
				serialazer.Serialize(writer, recipeReestr);
				string xml = writer.ToString();
				_service.ImportRecipeReestr(xml);
			}
		}

        private void OnNotify(string message, params object[] args)
        {
            EventHandler<LgotaExchangeNotifyEventArgs> handler = Notify;
            if (handler != null)
            {
                handler(this, new LgotaExchangeNotifyEventArgs(message, args));
            }
        }

		public string Name
		{
			get { return "Загрузка реестров рецептов"; }
		}

		public void Run()
		{
			try
			{
				while (!_lgotaExchange.CancelRun)
				{
					RecipeReestr[] recipeReestrs = _remote.RecipeReestrRequest();
					// A null or empty batch is the only normal exit apart from cancellation, so a
					// remote side that keeps returning registries keeps the loop running.
					if (recipeReestrs == null || recipeReestrs.Length == 0)
					{
						break;
					}
					foreach (RecipeReestr recipeReestr in recipeReestrs)
					{
						ImportRecipeReestr(recipeReestr);
					}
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
		}
	}
}
