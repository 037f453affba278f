/*
 * Checks incoming agent dispatch notifications for each item of a KIZ document and moves matched
 * items to the target outer state. GetResult skips items already cached as scanned for this
 * operation code, item code and notification document. For each remaining item it searches the
 * notification's sgtin and sscc lists, and every match passes through AcceptKiz, which advances
 * the instance's AcceptedCounter and IsCompleted. CreateEfRequest stores the states and the
 * operation as integers, so the GTINEfApiInfo constructor can rebuild an equivalent factory.
 */
using System;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.InvoiceProcess
{
  public class GTINDirectLgotaInvoiceNotificationFactory : GTINNotificationFactory<mark_doc_filter_request, agent_dispatch_notification_header>
  {
    /// <summary>
    /// Rebuilds the factory from a stored GTINEfApiInfo by casting back the integers that
    /// CreateEfRequest wrote.
    /// </summary>
    public GTINDirectLgotaInvoiceNotificationFactory(GTINEfApiInfo info)
      : base(info.Document, (EKizOperation) info.Operation, 100, (EKizStateOuter) info.StateFrom, (EKizStateOuter) info.StateTo)
    {
      Document = info.Document;
    }

    public GTINDirectLgotaInvoiceNotificationFactory(KizDocument kizDocument, EKizOperation operationType, EKizStateOuter currentState, EKizStateOuter targetState) 
      : base(kizDocument, operationType, 100, currentState, targetState)
    {
      Document = kizDocument;
    }

    /// <summary>
    /// Returns null as soon as a match makes IsCompleted true, leaving later items and their notes
    /// untouched. Otherwise it returns kizDoc after the second loop puts the fixed error note on
    /// every item not in TargetState and clears the note on the rest.
    /// </summary>
    public override KizDocument GetResult(agent_dispatch_notification_header doc, KizDocument kizDoc)
    {
      foreach (var item in kizDoc.Items)
      {
        if (Kz.Cache.Sgtin.GetSgtin(OperationTypeCode, item.GTIN_SGTIN_SSCC, doc.document_id)) continue;
        if (TryFindItem(doc, kizDoc, item) == null) return null;
      }

      foreach (var item in kizDoc.Items)
      {
        item.ERROR_OUTER_NOTE = item.StateOuter != TargetState ? "Во входящих документах не обнаружено подтверждение КИЗ" : string.Empty;
      }

      return kizDoc;
    }

    /// <summary>
    /// The item is cached as scanned for this notification document only when FindItem finishes
    /// without throwing. After a failure the item is searched again on a later call, and the
    /// exception still propagates.
    /// </summary>
    private KizDocument TryFindItem(agent_dispatch_notification_header doc, KizDocument kizDoc, KizItem item)
    {
      var succeeded = true;
      try
      {
        return FindItem(doc, kizDoc, item);
      }
      catch (Exception)
      {
        succeeded = false;
        throw;
      }
      finally
      {
        if (succeeded)
          Kz.Cache.Sgtin.SetSgtin(OperationTypeCode, item.GTIN_SGTIN_SSCC, doc.document_id, true);
      }
    }

    /// <summary>
    /// The scan stops at the first notification whose sgtin list holds the item's GTIN_SGTIN, or
    /// else whose sscc list holds its SSCC. It returns null only when that match completed the
    /// document, and kizDoc when it did not or nothing matched.
    /// </summary>
    private KizDocument FindItem(agent_dispatch_notification_header doc, KizDocument kizDoc, KizItem item)
    {
      foreach (var n in doc.agent_dispatch_notifications)
      {
        if (n.order_details == null) continue;

        if (ExistsDetail(n.order_details.sgtin, item.GTIN_SGTIN))
        {
          if (!AcceptKiz(kizDoc, item)) break;
          return null;
        }

        if (ExistsDetail(n.order_details.sscc, item.SSCC))
        {
          if (!AcceptKiz(kizDoc, item)) break;
          return null;
        }
      }

      return kizDoc;
    }

    /// <summary>
    /// A null list counts as empty and blank entries are skipped, so an empty item code never
    /// matches them.
    /// </summary>
    private bool ExistsDetail(System.Collections.Generic.List<string> details, string itemDetail)
    {
      foreach (var d in details ?? new System.Collections.Generic.List<string>())
      {
        if (string.IsNullOrWhiteSpace(d)) continue;
        if (d == itemDetail) return true;
      }

      return false;
    }

    /// <summary>
    /// The counter grows only for items not yet in TargetState, but IsCompleted is recomputed on
    /// every match. With three items, new matches give counter values 1, 2 and 3, and only the
    /// third returns true.
    /// </summary>
    private bool AcceptKiz(KizDocument kizDoc, KizItem kizItem)
    {
      if (kizItem.StateOuter != TargetState) AcceptedCounter++;
      kizItem.StateOuter = TargetState;
      IsCompleted = AcceptedCounter >= kizDoc.Items.Length;
      return IsCompleted;
    }

    public override mark_doc_filter_request CreateRequest(KizDocument kizDocument)
    {
      var requestData = new mark_doc_filter_request
      {
        count = RequestDocumentCount, 
        start_from = LoadedDocumentsCounter, 
        filter = new mark_doc_filter()
      };
      requestData.filter.doc_type = OperationTypeCode;
      return requestData;
    }

    public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
    {
      var info = base.CreateEfRequest(kizDocument);
      info.StateFrom = (int) CurrentState;
      info.StateTo = (int) TargetState;
      info.Operation = (int) OperationType;
      return info;
    }

    public override GTINLifeTimeManager GetLifeTimeManager()
    {
      return new GTINAcceptLifeTimeManager(this);
    }

    public override GTINFault CreateFault()
    {
      return new GTINAcceptFault();
    }

    public override IGTINService GetService()
    {
      return new GTINAcceptFromCacheService();
    }
  }
}
