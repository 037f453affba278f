/*
 * Wraps a contract service so each call is forwarded unchanged to the inner ILgotaContractService.
 * Any exception it throws is rethrown as LgotaServiceException, with a message naming the failed
 * operation and the original exception kept as InnerException. Arguments and results pass through
 * untouched, so callers get the same data as from the inner service but see only one exception
 * type. The wrapper keeps no state besides the wrapped instance.
 */
using System;
using System.Collections.Generic;
using ralraRex.Hosts;

namespace ralraRex.DownloadManager.Common
{
	internal class LgotaContractService: ILgotaContractService
	{
		/// <summary>
		/// Inner service that every member delegates to. It is not checked for null, so a null here
		/// only shows up as a wrapped exception on the first call.
		/// </summary>
		private readonly ILgotaContractService _service;

		public LgotaContractService(ILgotaContractService service)
		{
			_service = service;
		}

		/// <summary>
		/// Both getter and setter go to the inner service, so the value lives there and not in this
		/// wrapper. A failed read and a failed write get different messages.
		/// </summary>
		public Int64 OrderTimestamp
		{
			get
			{
				try
				{
					return _service.OrderTimestamp;
				}
				catch (Exception e)
				{
					throw new LgotaServiceException("Ошибка при получении временного штапма последнего отправленного заказа", e);
				}
			}
			set
			{
				try
				{
					_service.OrderTimestamp = value;
				}
				catch (Exception e)
				{
					throw new LgotaServiceException("Ошибка при установке временного штапма последнего отправленного заказа", e);
				}
			}
		}

		/// <summary>
		/// Same pattern as OrderTimestamp, but for a second timestamp that the inner service holds.
		/// </summary>
		public Int64 DocumentCrcTimestamp
		{
			get
			{
				try
				{
					return _service.DocumentCrcTimestamp;
				}
				catch (Exception e)
				{
					throw new LgotaServiceException("Ошибка при получении временного штапма последнего отправленного КС", e);
				}
			}
			set
			{
				try
				{
					_service.DocumentCrcTimestamp = value;
				}
				catch (Exception e)
				{
					throw new LgotaServiceException("Ошибка при установке временного штапма последнего отправленного КС", e);
				}
			}
		}

		public void ImportGosContract(string s)
		{
			try
			{
				_service.ImportGosContract(s);
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка при импорте госконтракта", e);
			}
		}

		public void ImportContract(string s, Dictionary<Guid, Int64> esToIdGoods)
		{
			try
			{
				_service.ImportContract(s, esToIdGoods);
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка при импорте договоров", e);
			}
		}

		public void ImportProgram(string s)
		{
			try
			{
				_service.ImportProgram(s);
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка при импорте программ льгот", e);
			}
		}

		/// <summary>
		/// The order id, the text and the Guid-to-Int64 map are handed on exactly as given; nothing
		/// here validates them.
		/// </summary>
		public void ImportOrder(Guid idOrderGlobal, string s, Dictionary<Guid, Int64> esToIdGoods)
		{
			try
			{
				_service.ImportOrder(idOrderGlobal, s, esToIdGoods);
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка при импорте заказов", e);
			}
		}

		public void ReserveOrder(Guid idOrderGlobal)
		{
			try
			{
				_service.ReserveOrder(idOrderGlobal);
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка при подборе партий в заказ", e);
			}
		}

		/// <summary>
		/// Returns the inner service's array as is. The received ids and the timestamp are not
		/// checked here.
		/// </summary>
		public LgotaOrderInfo[] GetOrderInfo(Guid[] received, long timestamp)
		{
			try
			{
				return _service.GetOrderInfo(received, timestamp);
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка при получении измененных заказов", e);
			}
		}

		public LgotaContractServiceDocumentHash[] LoadDocumentHashes(long timestamp)
		{
			try
			{
				return _service.LoadDocumentHashes(timestamp);
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка при загрузке КС", e);
			}
		}

		/// <summary>
		/// Loading and saving hashes are separate calls, and nothing here ties a saved array to an
		/// earlier load.
		/// </summary>
		public void SaveDocumentHashes(LgotaContractServiceDocumentHash[] hashes)
		{
			try
			{
				_service.SaveDocumentHashes(hashes);
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка при сохранении КС", e);
			}
		}

		/// <summary>
		/// Takes no arguments and returns nothing, so a caller learns of a failure only through the
		/// wrapped exception.
		/// </summary>
		public void CalculateDocumentHashes()
		{
			try
			{
				_service.CalculateDocumentHashes();
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка при расчте КС", e);
			}
		}
	}
}
