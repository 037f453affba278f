/*
 * Edits a system option that holds up to six consecutive marginality ranges. Each range is shown
 * by a child range control in a flow panel, and the panel order is the range order. The Down of
 * each range is kept equal to the previous range's Up whenever an Up changes, a range is added or
 * a range is removed. Object2Control builds the controls from the option's XML. Control2Object
 * reads the controls back and writes one MarginalitySummaryRange node per range under an "xml"
 * root. ValidateValues rejects any range whose Up is not greater than its Down.
 */
using ralraRex.BusinessObjects;
using ralraRex.Client.Core.Constants;
using ralraRex.Client.Core.Controls;
using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ralraRex.Client.Core.Constants
{
	public partial class UCSysOptionMarginalityRangesColors : UserControl, ISysOptionEditor
	{
		private SYS_OPTION editObject;
		public UCSysOptionMarginalityRangesColors()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Добавление диапазона маржинальности
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonAddRange_Click(object sender, EventArgs e)
		{
			var range = new MarginalitySummaryRange();
			UСMarginalitySummaryRange lastDown = null;
			if (flowLayoutPanelRanges.Controls.Count >= 1)
			{
				lastDown = flowLayoutPanelRanges.Controls[flowLayoutPanelRanges.Controls.Count - 1] as UСMarginalitySummaryRange;
			}

			// A new range starts where the last one ends. For example, if the last range is 10–25
			// the new one gets Down 25; with no ranges its Down is 0.
			range.Down = lastDown != null ? lastDown.MarginalitySummaryRange.Up : 0;

			AddMarginalitySummaryRange(range);
		}

		private void AddMarginalitySummaryRange(MarginalitySummaryRange msr)
		{
			// From the seventh range on the call does nothing and reports no error. This also
			// applies to ranges loaded from XML.
			if(flowLayoutPanelRanges.Controls.Count < 6)
			{
				var ucOneMarginalitySummaryRange = new UСMarginalitySummaryRange(msr);
				ucOneMarginalitySummaryRange.RemoveEvent += ucRange_RemoveEvent;
				ucOneMarginalitySummaryRange.ChangeUpEvent += ucRange_ChangeUpEvent;

				// This is set before Object2Control so the child control shows Down as read-only
				// for every range added after the first one.
				msr.IsDownReadOnly = flowLayoutPanelRanges.Controls.Count > 0;

				ucOneMarginalitySummaryRange.Object2Control(msr);
				flowLayoutPanelRanges.Controls.Add(ucOneMarginalitySummaryRange);
			}
		}

		private void ucRange_ChangeUpEvent(object sender, EventArgs e)
		{
			var c = (UСMarginalitySummaryRange)sender;
			// This is the position of the range that follows the sender.
			var controlIndex = flowLayoutPanelRanges.Controls.IndexOf(c) + 1;

			if(controlIndex < flowLayoutPanelRanges.Controls.Count)
			{
				var nextRange = (UСMarginalitySummaryRange)flowLayoutPanelRanges.Controls[controlIndex];
				// Only the next range is updated and its Up keeps its value, so it can end up with
				// Up ≤ Down, which ValidateValues reports.
				nextRange.MarginalitySummaryRange.Down = c.MarginalitySummaryRange.Up;
				nextRange.Object2Control(nextRange.MarginalitySummaryRange);
			}
		}

		private void ucRange_RemoveEvent(object sender, EventArgs e)
		{
			var c = (UСMarginalitySummaryRange)sender;
			flowLayoutPanelRanges.Controls.Remove(c);
			// Removal closes the gap between neighbours. For example, with ranges 0–10, 10–20 and
			// 20–30, removing the middle one makes the last range 10–30. The first range keeps its
			// own Down.
			CorrectRanges();
		}

		/// <summary>
		/// Проверить/Откорректировать диапазоны.
		/// </summary>
		private void CorrectRanges()
		{
			UСMarginalitySummaryRange prevUC = null;
			foreach (UСMarginalitySummaryRange msrc in flowLayoutPanelRanges.Controls)
			{
				if (prevUC != null)
				{
					msrc.MarginalitySummaryRange.Down = prevUC.MarginalitySummaryRange.Up;
					msrc.Object2Control(msrc.MarginalitySummaryRange);
				}

				prevUC = msrc;
			}
		}

		public virtual Exception ValidateValues()
		{
			Exception result = null;

			var marginalitySummaryRangeList = GetMarginalitySummaryRangeList();

			foreach(var rangeItem in marginalitySummaryRangeList)
			{
				// Zero-width ranges fail as well. When several ranges fail, only one exception is
				// returned.
				if(rangeItem.Up - rangeItem.Down <= 0)
				{
					result = new Exception($"Неверно задан диапазон маржинальности. Правая граница диапазона должна быть больше левой.");
				}
			}

			return result;
		}

		

		#region interface ISysOptionEditor
		public void Object2Control(SYS_OPTION item)
		{
			editObject = item;

			// If the parsed list is null, no controls are added.
			var marginalitySummaryRangeList = MarginalitySummaryRanges.FromXml(item.VALUE).MarginalitySummaryRangeList;

			if(marginalitySummaryRangeList != null)
			{
				foreach (var rangeItem in marginalitySummaryRangeList)
				{
					AddMarginalitySummaryRange(rangeItem);
				}
			}
		}

		private List<MarginalitySummaryRange> GetMarginalitySummaryRangeList()
		{
			var result = new List<MarginalitySummaryRange>();
			foreach (UСMarginalitySummaryRange range in flowLayoutPanelRanges.Controls)
			{
				var item = new MarginalitySummaryRange();
				// Each fresh object is filled from its control, so the list reflects the current
				// unsaved edits.
				range.Control2Object(item);
				result.Add(item);
			}

			return result;
		}

		public void Control2Object(SYS_OPTION item)
		{
			var msrList = GetMarginalitySummaryRangeList();

			var xmlDoc = new System.Xml.XmlDocument();

			var xmlNode = ralraRex.MetaData.Core.Utils.AddNode(xmlDoc, "xml", (string)null);

			foreach (var msr in msrList)
			{
				var msrNode = ralraRex.MetaData.Core.Utils.AddNode(xmlNode, "MarginalitySummaryRange");
				msr.ToXml(msrNode);
			}

			item.VALUE = xmlDoc.InnerXml;
		}

		public UserControl Control
		{
			get { return this; }
		}
		#endregion
	}
}
