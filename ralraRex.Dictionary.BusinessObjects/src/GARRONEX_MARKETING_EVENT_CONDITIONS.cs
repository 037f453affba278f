/*
 * Holds the conditions of one marketing event, keyed by the same ID_GARRONEX_MARKETING_EVENT as
 * the event itself and naming that key in PrimaryKey. Most members are plain get/set columns: two
 * strings for member and completion types, boolean switches, and decimal percents for the full,
 * minimum and maximum bonus thresholds and for the deflator and inflator. The priority goods sit
 * in a separate string list that is not marked as a table column. PRIORITY_LIST joins that list
 * into one line for display.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Условия маркетингового мероприятия: участники, пороги бонуса, дефлятор и инфлятор,
	/// приоритетные товары.
	/// </summary>
	[Serializable]
	public class GARRONEX_MARKETING_EVENT_CONDITIONS : BusinessObject
	{
		#region Private fields
		private long id_garronex_marketing_event;
		private string member_type;
		private string completed_type;
		private bool extend_departments;
		private bool need_all_events_completed;
		private bool bonus_limited;
		/// <summary>
		/// Decimal percent with no range check in this class, so any value, negative or above 100,
		/// is stored as given.
		/// </summary>
		private decimal full_bonus_threshold_percent;
		/// <summary>
		/// Each HAVE_* flag pairs with the matching *_PERCENT field below it. The percent is stored
		/// even when its flag is false, and nothing in this class clears or checks it.
		/// </summary>
		private bool have_min_bonus_threshold;
		private bool have_max_bonus_threshold;
		private decimal min_bonus_threshold_percent;
		private decimal max_bonus_threshold_percent;
		private decimal deflator_percent;
		private decimal inflator_percent;
		/// <summary>
		/// Starts as an empty list so PRIORITY_LIST works on a new object. GOODS_PRIORITY carries
		/// no TableField attribute, unlike the properties above it.
		/// </summary>
		private List<string> goods_priority = new List<string>();
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_GARRONEX_MARKETING_EVENT
		/// </summary>
		[TableKeyField()]
		public long ID_GARRONEX_MARKETING_EVENT
		{
			get { return id_garronex_marketing_event; }
			set { id_garronex_marketing_event = value; }
		}

		/// <summary>
		/// MEMBER_TYPE
		/// </summary>
		[TableField()]
		public string MEMBER_TYPE
		{
			get { return member_type; }
			set { member_type = value; }
		}

		/// <summary>
		/// COMPLETED_TYPE
		/// </summary>
		[TableField()]
		public string COMPLETED_TYPE
		{
			get { return completed_type; }
			set { completed_type = value; }
		}

		/// <summary>
		/// EXTEND_DEPARTMENTS
		/// </summary>
		[TableField()]
		public bool EXTEND_DEPARTMENTS
		{
			get { return extend_departments; }
			set { extend_departments = value; }
		}

		/// <summary>
		/// NEED_ALL_EVENTS_COMPLETED
		/// </summary>
		[TableField()]
		public bool NEED_ALL_EVENTS_COMPLETED
		{
			get { return need_all_events_completed; }
			set { need_all_events_completed = value; }
		}

		/// <summary>
		/// BONUS_LIMITED
		/// </summary>
		[TableField()]
		public bool BONUS_LIMITED
		{
			get { return bonus_limited; }
			set { bonus_limited = value; }
		}

		/// <summary>
		/// FULL_BONUS_THRESHOLD_PERCENT
		/// </summary>
		[TableField()]
		public decimal FULL_BONUS_THRESHOLD_PERCENT
		{
			get { return full_bonus_threshold_percent; }
			set { full_bonus_threshold_percent = value; }
		}

		/// <summary>
		/// HAVE_MIN_BONUS_THRESHOLD
		/// </summary>
		[TableField()]
		public bool HAVE_MIN_BONUS_THRESHOLD
		{
			get { return have_min_bonus_threshold; }
			set { have_min_bonus_threshold = value; }
		}

		/// <summary>
		/// HAVE_MAX_BONUS_THRESHOLD
		/// </summary>
		[TableField()]
		public bool HAVE_MAX_BONUS_THRESHOLD
		{
			get { return have_max_bonus_threshold; }
			set { have_max_bonus_threshold = value; }
		}

		/// <summary>
		/// MIN_BONUS_THRESHOLD_PERCENT
		/// </summary>
		[TableField()]
		public decimal MIN_BONUS_THRESHOLD_PERCENT
		{
			get { return min_bonus_threshold_percent; }
			set { min_bonus_threshold_percent = value; }
		}

		/// <summary>
		/// MAX_BONUS_THRESHOLD_PERCENT
		/// </summary>
		[TableField()]
		public decimal MAX_BONUS_THRESHOLD_PERCENT
		{
			get { return max_bonus_threshold_percent; }
			set { max_bonus_threshold_percent = value; }
		}

		/// <summary>
		/// DEFLATOR_PERCENT
		/// </summary>
		[TableField()]
		public decimal DEFLATOR_PERCENT
		{
			get { return deflator_percent; }
			set { deflator_percent = value; }
		}

		/// <summary>
		/// INFLATOR_PERCENT
		/// </summary>
		[TableField()]
		public decimal INFLATOR_PERCENT
		{
			get { return inflator_percent; }
			set { inflator_percent = value; }
		}

		/// <summary>
		/// GOODS_PRIORITY
		/// </summary>
		public List<string> GOODS_PRIORITY
		{
			// The setter stores the given reference instead of copying items, so the caller's list
			// is then shared with this object.
			get { return goods_priority; }
			set { goods_priority = value; }
		}

		#endregion


		public override string PrimaryKey
		{
			get { return "ID_GARRONEX_MARKETING_EVENT"; }
		}

		/// <summary>
		/// The priority goods for display, separated by commas.
		/// </summary>
		public string PRIORITY_LIST
		{
			// Joins the items in order with a comma and a space: ["A", "B"] gives "A, B" and an
			// empty list gives an empty string. A null list set through GOODS_PRIORITY makes
			// string.Join throw ArgumentNullException.
			get { return string.Join(", ", GOODS_PRIORITY); }
		}
	}
}
