/*
 * Forwards each drugstore-data call to an inner ILgotaDrugstoreService and turns any exception
 * into an LgotaServiceException with an operation-specific message, keeping the original as
 * InnerException. LgotaDrugstoreExchange uses it to read remains, shipments and appointment data,
 * and to record timestamps between exchange steps.
 */
using System;
using ralraRex.Hosts;

namespace ralraRex.DownloadManager.Common
{
	internal class LgotaDrugstoreService: ILgotaDrugstoreService
	{
		/// <summary>
		/// Inner service that every member delegates to; the wrapper adds no other state.
		/// </summary>
		private readonly ILgotaDrugstoreService _service;

		public LgotaDrugstoreService(ILgotaDrugstoreService service)
		{
			_service = service;
		}


		/// <summary>
		/// Returns the inner service's string unchanged. The exchanger treats null or empty as
		/// nothing left to send.
		/// </summary>
		public string LoadRemain(Int64 ts)
		{
			try
			{
				return _service.LoadRemain(ts);
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка при загрузке остатков", e);
			}
		}

		public string LoadShipment(Int64 ts)
		{
			try
			{
				return _service.LoadShipment(ts);
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка при загрузке отгрузок", e);
			}
		}

		public string LoadReplicationInfo()
		{
			try
			{
				return _service.LoadReplicationInfo();
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка при загрузке информации о репликации", e);
			}
		}

		/// <summary>
		/// Called once per store id, with the largest remain timestamp sent for that store.
		/// </summary>
		public void SetRemainStoreTs(Int64 idStore, Int64 ts)
		{
			try
			{
				_service.SetRemainStoreTs(idStore, ts);
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка в SetRemainStoreTs", e);
			}
		}

		public void SaveMedAppointments(string xml)
		{
			try
			{
				_service.SaveMedAppointments(xml);
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка в SaveMedAppointments", e);
			}
		}

		public void SaveMedAppointmentOuts(string xml)
		{
			try
			{
				_service.SaveMedAppointmentOuts(xml);
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка в SaveMedAppointmentOuts", e);
			}
		}

		public string LoadMedAppointments()
		{
			try
			{
				return _service.LoadMedAppointments();
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка в LoadMedAppointments", e);
			}
		}

		/// <summary>
		/// Called only after the response XML has been saved, with the largest timestamp of the
		/// closed appointments sent.
		/// </summary>
		public void SetMedAppointmentOutsTs(long ts)
		{
			try
			{
				_service.SetMedAppointmentOutsTs(ts);
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка в SetMedAppointmentOutsTs", e);
			}
		}

		/// <summary>
		/// Supplies the timestamp passed with each remote appointment request.
		/// </summary>
		public long GetMedAppointmentsTs()
		{
			try
			{
				return _service.GetMedAppointmentsTs();
			}
			catch (Exception e)
			{
				throw new LgotaServiceException("Ошибка в GetMedAppointmentsTs", e);
			}
		}
	}
}
