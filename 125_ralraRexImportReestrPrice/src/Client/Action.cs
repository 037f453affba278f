/*
 * An immutable record that pairs an action type with either a counter or a message. Each
 * constructor sets only one of them, so the other keeps its default of 0 or an empty string.
 */
using System;

using ralraRex.ImportReestrPrice.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.ImportReestrPrice.Client
{
	public class Action
	{
    private int counter;

    private ActionType actionType;

    /// <summary>
    /// Starts as an empty string, so Message is not null unless a null message is passed in.
    /// </summary>
    private string message = string.Empty;

    public string Message
    {
      get
      {
        return message;
      }
    }

    public int Counter
    {
      get
      {
        return counter;
      }
    }

    public ActionType ActionType
    {
      get
      {
        return actionType;
      }
    }

    public Action( ActionType actionType )
		{
			this.actionType = actionType;
		}

		public Action( ActionType type, int counter )
		{
			this.actionType = type;

			this.counter = counter;
		}

    public Action( ActionType type, string message )
    {
      this.actionType = type;

      this.message = message;
    }
  }
}
