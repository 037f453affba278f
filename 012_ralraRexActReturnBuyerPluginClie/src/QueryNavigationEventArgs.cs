/*
 * Carries a document to navigation handlers and brings back whether next and previous documents
 * exist. Both flags stay false until a handler sets them. The document is fixed at construction.
 */
using ralraRex.ActReturnBuyerPlugin.BusinessObjects;
using ralraRex.MetaData.Core;
using System;
using System.Windows.Forms;

namespace ralraRex.ActReturnBuyerPlugin.Client
{
  public class QueryNavigationEventArgs : System.EventArgs
  {
    private bool hasNext;
    private bool hasPrevious;
    private MV_ACT_RETURN_TO_BUYER document;

    public QueryNavigationEventArgs(MV_ACT_RETURN_TO_BUYER d)
    {
      this.Document = d;
    }

    public bool HasNext
    {
      get { return hasNext; }
      set { hasNext = value; }
    }

    public bool HasPrevious
    {
      get { return hasPrevious; }
      set { hasPrevious = value; }
    }

    public MV_ACT_RETURN_TO_BUYER Document
    {
      get { return document; }
      private set { this.document = value; }
    }
  }
}
