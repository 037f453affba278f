/*
 * A tab control with one page per last lot, ordered by group ID. Each page's Tag holds the same
 * UCLastSupply it displays, so SelectedSupply and SetEnabled reach it directly. Init disposes the
 * earlier controls before rebuilding the pages.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Pricing.Compilation;

namespace ralraRex.Invoice.Client.Controls
{
	/// <summary>
	/// Контрол, представляющий набор закладок с отображением последних закупок
	/// </summary>
	public class LastSupplyTabControl : TabControl
	{
		public void Init(List<LAST_LOT_INFO> info)
		{
			foreach (TabPage tabPage in TabPages)
			{
				if (tabPage.Tag != null)
				{
					((UCLastSupply)tabPage.Tag).Dispose();
					tabPage.Tag = null;
				}
			}
			TabPages.Clear();

			// сортируем
			info.Sort((a, b) => a.Group.GROUP_ID.CompareTo(b.Group.GROUP_ID));

			// The sort above reorders the caller's own list in place, and a null list throws.
			foreach (LAST_LOT_INFO lot in info)
			{
				TabPage tab = new TabPage(lot.Group.GROUP_NAME);
				var ucl = new UCLastSupply(lot);
				ucl.Dock = DockStyle.Right;
				tab.Tag = ucl;
				tab.Controls.Add(ucl);
				TabPages.Add(tab);
			}
		}

		/// <summary>
		/// Возвращает выбранную поставку
		/// </summary>
		public UCLastSupply SelectedSupply()
		{
			// With no pages, null is returned instead of reading SelectedTab.
			if (TabPages.Count == 0)
				return null;

			return (UCLastSupply)SelectedTab.Tag;
		}

		/// <summary>
		/// Включает\выключает запись о себестоимости
		/// </summary>
		/// <param name="enabled">включить\выключить</param>
		public void SetEnabled(bool enabled)
		{
			foreach (TabPage tabPage in TabPages)
			{
				if (tabPage.Tag != null)
				{
					// Pages without a Tag are skipped.
					var ucl = (UCLastSupply) tabPage.Tag;
					ucl.SetEnabled(enabled);
				}
			}
		}
	}
}
