/*
 * Builds the agent_dispatch request for a document from its header fields and the cached state
 * entries for the target state, which yield a list of distinct SSCC codes and a list of SGTINs.
 * Each entry is stamped with the request id. The request is null when neither list has anything.
 * CreateEfRequest stores the states, and the other overrides choose the fault, a one-time lifetime
 * manager and the extended send service.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;
using System.Collections.Generic;

namespace ralraRex.Kiz.Processes.InvoiceOutProcess
{
	public class GTINDirectCommissionInvoiceOutFactory : GTINSendFactory<agent_dispatch_header>
	{
		public GTINDirectCommissionInvoiceOutFactory(GTINEfApiInfo info)
			: base((EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
		{
			Document = info.Document;
		}

		public GTINDirectCommissionInvoiceOutFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState)
			: base(currentState, targetState)
		{
			Document = kizDocument;
		}

		public override agent_dispatch_header CreateRequest(KizDocument kizDocument)
		{
			agent_dispatch_header result = new agent_dispatch_header();

			agent_dispatch kizDispatch = new agent_dispatch
			{
				subject_id = kizDocument.SubjectId,
				receiver_id = kizDocument.ReceiverId,
				doc_num = kizDocument.DocNum,
				doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy"),
				turnover_type = kizDocument.TurnoverType,
				operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz")
			};

			foreach (var kiz in Kz.Cache.State.GetAll(kizDocument, TargetState))
			{
				// Set on every entry, including ones that add nothing.
				kiz.REQUEST_ID = kizDocument.RequestId;

				string sscc = kiz.SSCC;

				// An entry with an SSCC goes in by SSCC only, and its SGTIN is ignored. SSCCs are
				// deduplicated but SGTINs are not, so two entries with the same SGTIN add it
				// twice.
				if (!string.IsNullOrWhiteSpace(sscc))
				{
					// The final check treats a null list and an empty one alike.
					if (kizDispatch.order_details.sscc == null)
					{
						kizDispatch.order_details.sscc = new List<string>();
					}

					if (!kizDispatch.order_details.sscc.Contains(sscc))
					{
						kizDispatch.order_details.sscc.Add(sscc);
					}
				}
				else
				{
					string gtinSgtin = kiz.GTIN_SGTIN;

					// A blank but non-null SGTIN is still added, unlike a blank SSCC, which falls
					// through to this branch.
					if (gtinSgtin != null)
					{
						if (kizDispatch.order_details.sgtin == null)
						{
							kizDispatch.order_details.sgtin = new List<string>();
						}

						kizDispatch.order_details.sgtin.Add(gtinSgtin);
					}
				}
			}

			if ((kizDispatch.order_details.sgtin == null || kizDispatch.order_details.sgtin.Count == 0) && (kizDispatch.order_details.sscc == null || kizDispatch.order_details.sscc.Count == 0))
			{
				return null;
			}

			result.agent_dispatches.Add(kizDispatch);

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
			return new GTINRegisterReceivingEventFault();
		}

		public override GTINLifeTimeManager GetLifeTimeManager()
		{
			return new GTINOneTimeLifeTimeManager();
		}

		public override IGTINService GetService()
		{
			return new GTINSendServiceEx();
		}
	}
}
