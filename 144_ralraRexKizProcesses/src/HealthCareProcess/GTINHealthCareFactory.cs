/*
 * Builds the health_care request for a document from its header fields plus one detail per cached
 * state entry with an SGTIN, and stamps each entry with the document's request id. CreateEfRequest
 * adds the current and target states to the base request. The other overrides pick the fault type,
 * a one-time lifetime manager and the send service.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.HealthCareProcess
{
	public class GTINHealthCareFactory : GTINSendFactory<health_care_header>
	{
		/// <summary>
		/// Rebuilds the factory from a stored request, casting its saved int states back;
		/// CreateEfRequest is where they are written.
		/// </summary>
		public GTINHealthCareFactory(GTINEfApiInfo info)
			: base((EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
		{
			Document = info.Document;
		}

		public GTINHealthCareFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState)
			: base(currentState, targetState)
		{
			Document = kizDocument;
		}

		public override health_care_header CreateRequest(KizDocument kizDocument)
		{
			health_care_header result = new health_care_header();

			// Dates go out in local time: the document date as day.month.year, and the operation
			// date as ISO 8601 with milliseconds and offset.
			health_care info = new health_care
			{
				subject_id = kizDocument.SubjectId,
				doc_num = kizDocument.DocNum,
				doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy"),
				operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")
			};

			foreach (var kiz in Kz.Cache.State.GetAll(kizDocument, TargetState))
			{
				// The request id is set before the SGTIN is looked at.
				kiz.REQUEST_ID = kizDocument.RequestId;
				kiz.GTIN_SGTIN.With(x => info.order_details.Add(new health_care_union { sgtin = x, sold_part = kiz.GetSoldPart() }));
			}

			// Если позиций к отправке нет - документ не создаем
			if (info.order_details.Count == 0)
			{
				return null;
			}

			// Сборка
			result.health_cares.Add(info);

			return result;
		}

		public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
		{
			GTINEfApiInfo result = base.CreateEfRequest(kizDocument);

			// состояния
			result.StateFrom = (int)CurrentState;
			result.StateTo = (int)TargetState;

			return result;
		}

		public override GTINFault CreateFault()
		{
			return new GTINRegisterMovingEventFault();
		}

		public override GTINLifeTimeManager GetLifeTimeManager()
		{
			return new GTINOneTimeLifeTimeManager();
		}

		public override IGTINService GetService()
		{
			return new GTINSendService();
		}
	}
}
