/*
 * Holds one request header and its lines, and keeps two lookup indexes over those lines in step
 * with the list. The constructor hands OnValidateItem to the line list and subscribes
 * OnListChanged. That handler files each added line under its positive ID_GOODS_LONG and under its
 * non-empty ID_GOODS_CLASSIFIER, and unfiles it on deletion. FindByGoods answers from those
 * indexes alone. ToXml writes header fields only; lines are not serialized here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;

namespace ralraRex.Request.BusinessObjects
{
	public class REQUEST: IBusinessObject
	{
		private System.Guid id_request;
		private string doc_num;
		private System.DateTime doc_date;
		private long id_contractor;
		private string doc_state;
		private bool group_when_export;
		private string comment;
		private bool is_summary;
		private long id_store;
		private bool centralized;
		private string contractor_name;
		private Guid id_contractor_global;

		public Guid ID_REQUEST
		{
			get { return id_request; }
			set	{ id_request = value; }
		}

		public string DOC_NUM
		{
			get { return doc_num; }
			set	{ doc_num = value; }
		}

		public DateTime DOC_DATE
		{
			get	{ return doc_date; }
			set	{ doc_date = value; }
		}

		public long ID_CONTRACTOR
		{
			get	{ return id_contractor; }
			set { id_contractor = value; }
		}

		public string DOC_STATE
		{
			get { return doc_state; }
			set { doc_state = value; }
		}

		public bool GROUP_WHEN_EXPORT
		{
			get	{ return group_when_export; }
			set	{ group_when_export = value; }
		}

		public string COMMENT
		{
			get	{ return comment; }
			set	{ comment = value; }
		}

		public bool IS_SUMMARY
		{
			get	{ return is_summary; }
			set { is_summary = value; }
		}

		public long ID_STORE
		{
			get { return id_store; }
			set { id_store = value; }
		}

		public bool CENTRALIZED
		{
			get	{ return centralized; }
			set { centralized = value; }
		}

		public string CONTRACTOR_NAME
		{
			get	{ return contractor_name; }
			set	{ contractor_name = value; }
		}

		public Guid ID_CONTRACTOR_GLOBAL
		{
			get	{ return id_contractor_global; }
			set { id_contractor_global = value; }
		}

		private readonly ValidatableList<REQUEST_ITEM> items;

		public ValidatableList<REQUEST_ITEM> Items
		{
			get { return items; }
		}

		/// <summary>
		/// Raised by OnValidateItem for validation of any line, with the request as sender; when
		/// unassigned, those events are dropped.
		/// </summary>
		public ValidationHandler ValidateItem;

		public REQUEST()
		{
			items = new ValidatableList<REQUEST_ITEM>(OnValidateItem);
			_goodsIndex = new Dictionary<long, REQUEST_ITEM>();
			goodsClassifierIndex = new Dictionary<Guid, List<REQUEST_ITEM>>();
			// Subscribed last, after both indexes exist, so no change notification can reach a
			// null dictionary.
			items.ListChanged += OnListChanged;
		}

		/// <summary>
		/// Keyed by positive ID_GOODS_LONG and holds the first line added with that id; later lines
		/// with the same id are not stored.
		/// </summary>
		private readonly Dictionary<long, REQUEST_ITEM> _goodsIndex;
		/// <summary>
		/// Keyed by non-empty classifier; each list holds its lines in add order, and a key is
		/// removed once its list empties.
		/// </summary>
		private Dictionary<Guid, List<REQUEST_ITEM>> goodsClassifierIndex;
		private void OnListChanged(Object sender, ListChangedEventArgs e)
		{
			long idGoods;
			Guid idClassifier;
			REQUEST_ITEM requestItem;

			// Any change type not handled below, such as ItemChanged or ItemMoved, throws
			// ArgumentOutOfRangeException.
			switch (e.ListChangedType)
			{
				case ListChangedType.Reset:
					// Reset empties both indexes without rescanning items, so lines still in the
					// list are not re-indexed.
					_goodsIndex.Clear();
					goodsClassifierIndex.Clear();
					break;
				case ListChangedType.ItemAdded:
					requestItem = items[e.NewIndex];
					idGoods = requestItem.ID_GOODS_LONG;
					idClassifier = requestItem.ID_GOODS_CLASSIFIER;
					// Example: lines with ids 42, 42, 0 added in turn give one entry, 42 pointing
					// to the first line; id 0 is skipped.
					if (!_goodsIndex.ContainsKey(idGoods) && idGoods > 0L) 
						_goodsIndex.Add(idGoods, requestItem);

					if (!goodsClassifierIndex.ContainsKey(idClassifier) && idClassifier != Guid.Empty)
						goodsClassifierIndex.Add(idClassifier, new List<REQUEST_ITEM>());
					if (idClassifier != Guid.Empty)
						goodsClassifierIndex[idClassifier].Add(requestItem);
					break;
				case ListChangedType.ItemDeleted:
					requestItem = items[e.NewIndex];
					idGoods = requestItem.ID_GOODS_LONG;
					idClassifier = requestItem.ID_GOODS_CLASSIFIER;

					// Removes the goods key only when the removed line is the one that owns the
					// entry, so a remaining line keeps its index entry.
					if (_goodsIndex.ContainsKey(idGoods) && idGoods > 0L &&
						ReferenceEquals(_goodsIndex[idGoods], requestItem))
						_goodsIndex.Remove(idGoods);

					// Dropping an emptied list keeps the rule that any key present has at least
					// one line, which FindByGoods relies on.
					if (goodsClassifierIndex.ContainsKey(idClassifier) && idClassifier != Guid.Empty)
					{
						goodsClassifierIndex[idClassifier].Remove(requestItem);
						if (goodsClassifierIndex[idClassifier].Count == 0)
							goodsClassifierIndex.Remove(idClassifier);
					}
					break;
				case ListChangedType.PropertyDescriptorChanged:
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private void OnValidateItem(Object sender, ValidationArgs e)
		{
			if (ValidateItem != null)
				ValidateItem(this, e);
		}

		public void ToXml(System.Xml.XmlNode node)
		{
			// Each value goes in as a child of node, and unset values are left out: empty guid,
			// non-positive ids, blank comment.
			if (id_request != Guid.Empty)
			{
				Utils.AddNode(node, "ID_REQUEST", id_request);
			}

			// Both bounds are strict, so default(DateTime), which lies below SqlDateTime.MinValue,
			// and a date exactly on either bound are omitted.
			if (doc_date > SqlDateTime.MinValue.Value &&
				doc_date < SqlDateTime.MaxValue.Value)
			{
				Utils.AddNode(node, "DOC_DATE", doc_date);
			}

			if (id_contractor > 0)
			{
				Utils.AddNode(node, "ID_CONTRACTOR", id_contractor);
			}

			// Flags are always written, as 1 or 0 longs.
			Utils.AddNode(node, "GROUP_WHEN_EXPORT", (long)(group_when_export ? 1 : 0));
			
			if (comment != null && !String.IsNullOrEmpty(comment.Trim()))
			{
				Utils.AddNode(node, "COMMENT", comment);
			}

			if (id_store > 0)
			{
				Utils.AddNode(node, "ID_STORE", ID_STORE);
			}

			Utils.AddNode(node, "IS_SUMMARY", (long)(is_summary ? 1 : 0));
			Utils.AddNode(node, "CENTRALIZED", (long)(centralized ? 1 : 0));
		}

		/// <summary>
		/// Identity is ID_REQUEST alone, so two requests still holding Guid.Empty compare equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			var request = obj as REQUEST;
			if (request != null)
			{
				return ID_REQUEST == request.ID_REQUEST;
			}
			return base.Equals(obj);
		}

		#region IBusinessObject Members

		public Guid RowGuid
		{
			get { return id_request; }
		}

		public long RowId
		{
			get { return 0; }
		}

		public string RowText
		{
			get { return doc_num; }
		}

		#endregion


		public REQUEST_ITEM[] FindByGoods(long idGoods, Guid idGoodsClassifier)
		{
			// With GROUP_WHEN_EXPORT set and a known classifier, every line of that classifier
			// comes back as a new array. Otherwise the result is at most the one line indexed
			// under idGoods, or an empty array.
			if (GROUP_WHEN_EXPORT && idGoodsClassifier != Guid.Empty && goodsClassifierIndex.ContainsKey(idGoodsClassifier))
				return goodsClassifierIndex[idGoodsClassifier].ToArray();
			else
				return _goodsIndex.ContainsKey(idGoods)
					? new[] { _goodsIndex[idGoods] }
					: new REQUEST_ITEM[0];
		}
	}
}
