/*
 * Carries a document to a handler that decides whether it may be edited.
 */
using ralraRex.ActReturnBuyerPlugin.BusinessObjects;
using System;
using ralraRex.MetaData.Core;
using System.Windows.Forms;

namespace ralraRex.ActReturnBuyerPlugin.Client
{
  public class QueryReadOnlyEventArgs : System.EventArgs
  {
    private MV_ACT_RETURN_TO_BUYER document;
    private bool isReadOnly;

    public QueryReadOnlyEventArgs(MV_ACT_RETURN_TO_BUYER d)
    {
      this.Document = d;
    }

    public MV_ACT_RETURN_TO_BUYER Document
    {
      get { return document; }
      private set { document = value; }
    }

    /// <summary>
    /// Stays false, meaning editable, unless a handler sets it.
    /// </summary>
    public bool IsReadOnly
    {
      get { return isReadOnly; }
      set { isReadOnly = value; }
    }
  }
}
