/*
 * Wraps the remote exchange service that supplies settings and receives notifications, rethrowing
 * failures from GetSettings and Notify as LgotaServiceException.
 */
using System;
using ralraRex.Hosts;

namespace ralraRex.DownloadManager.Common
{
	internal class LgotaExchangeService: ILgotaExchangeService
	{
		private readonly ILgotaExchangeService _service;

		public LgotaExchangeService(ILgotaExchangeService service)
		{
			_service = service;
		}

		/// <summary>
		/// Swallows every exception so it can be used in error handlers, where a failed
		/// notification must not raise a new error.
		/// </summary>
		public void TryNotify(string message, params object[] args)
		{
			try
			{
				_service.Notify(message, args);
			}
			catch (Exception)
			{
			}
		}

		public LgotaRecipeServiceSettings GetSettings()
		{
			try
			{
				return _service.GetSettings();
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка при получении настроек", e);
			}
		}

		public void Notify(string message, params object[] args)
		{
			try
			{
				_service.Notify(message, args);
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка при отправке сообщения", e);
			}
		}
	}
}
