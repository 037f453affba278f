/*
 * Comment on an order state. Each field is exposed through a property whose DataProperty and
 * XmlProperty attributes share one name, used for loading and for XML. IBusinessObject identifies
 * the row by the global Guid and shows NAME as its text.
 */
using System;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.InternetOrderStateComment.BusinessObjects
{
	/// <summary>
	/// Комментарий к состоянию заказа.
	/// </summary>
	public class InternetOrderStateComment : IBusinessObject
	{
		private Guid id_internet_order_state_comment_global;
		private string name;
		private DateTime dateModified;
		/// <summary>
		/// DateTime.MinValue marks a live comment. Any other value counts as deleted: the
		/// controller then forbids edits and the grid paints the row red.
		/// </summary>
		private DateTime dateDeleted;

		/// <summary>
		/// <para xml:lang="ru">Глобальный идентификатор.</para>
		/// </summary>
		[DataProperty("ID_INTERNET_ORDER_STATE_COMMENT_GLOBAL")]
		[XmlProperty("ID_INTERNET_ORDER_STATE_COMMENT_GLOBAL")]
		public Guid ID_INTERNET_ORDER_STATE_COMMENT_GLOBAL
		{
			get 
			{ 
				return id_internet_order_state_comment_global; 
			}
			set 
			{
				id_internet_order_state_comment_global = value; 
			}
		}

		/// <summary>
		/// <para xml:lang="ru">Название</para>
		/// </summary>
		[XmlProperty("NAME")]
		[DataProperty("NAME")]
		public string NAME
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}


		[DataProperty(@"DATE_MODIFIED")]
		[XmlProperty(@"DATE_MODIFIED")]
		public DateTime DATE_MODIFIED
		{
			get
			{
				return dateModified;
			}
			set
			{
				dateModified = value;
			}
		}

		[DataProperty(@"DATE_DELETED")]
		[XmlProperty(@"DATE_DELETED")]
		public DateTime DATE_DELETED
		{
			get
			{
				return dateDeleted;
			}
			set
			{
				dateDeleted = value;
			}
		}

		#region IBusinessObject Members

		public Guid RowGuid
		{
			get { return ID_INTERNET_ORDER_STATE_COMMENT_GLOBAL; }
		}

		/// <summary>
		/// Always 0, so nothing can be looked up by a numeric id.
		/// </summary>
		public long RowId
		{
			get { return 0; }
		}

		public string RowText
		{
			get
			{
				// The "{0}" format only passes the name through, trimmed: " Awaiting payment "
				// becomes "Awaiting payment".
				return
					string.Format(@"{0}",
					NAME.Trim());
			}
		}

		#endregion
	}

}
