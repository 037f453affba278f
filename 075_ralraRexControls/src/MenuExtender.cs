/*
 * Adds owner-drawn rendering to a Windows Forms menu, with an optional image list. After a main
 * menu or context menu is assigned, Translate marks its items owner-drawn and hooks their measure
 * and draw events. Those handlers build a MenuHelper around the item, the event's Graphics and
 * this extender, and pass the work to it.
 */
using ralraRex.MetaData.TabOrder;

namespace ralraRex.Controls
{
	using System.Windows.Forms;
    using System.Drawing;
  using System.ComponentModel;

	/// <summary>
	/// Summary description for MenuExtender.
	/// </summary>
	public class MenuExtender : Component
	{
        private ImageList imageList;
        private MainMenu mainMenu;
        private ContextMenu contextMenu;

        public MainMenu MainMenu
        {
          get
          { return mainMenu; }
          set
          { mainMenu = value; }
        }
        public ContextMenu ContextMenu
        {
          get
          { return contextMenu; }
          set
          { contextMenu = value; }
        }
        public ImageList ImageList
        {
          get
          { return imageList; }
          set
          { imageList = value; }
        }

		/// <summary>
		/// Only one menu is processed: when a main menu is set, any context menu is ignored. For a
		/// main menu the top-level items are not changed themselves; only their children are
		/// hooked. For a context menu the top-level items are hooked directly. Each call subscribes
		/// the handlers again.
		/// </summary>
		public void Translate()
		{
            if (mainMenu != null)
            {
              foreach (MenuItem mi in mainMenu.MenuItems)
              {
                TranslateRec(mi);
              }
            }
            else if (contextMenu != null)
            {
              foreach (MenuItem mi in contextMenu.MenuItems)
              {
                mi.OwnerDraw = true;
                mi.MeasureItem += new MeasureItemEventHandler(OnMeasureItem);
                mi.DrawItem += new DrawItemEventHandler(OnDrawItem);
              }
            }
		}

        /// <summary>
        /// Hooks only the direct children of the item passed in, one level deep, and does not
        /// recurse further. A null item is skipped.
        /// </summary>
        void TranslateRec(MenuItem parentItem)
        {
          if (parentItem == null)
            return;
          foreach (MenuItem mi in parentItem.MenuItems)
          {
            mi.OwnerDraw = true;
            mi.MeasureItem += new MeasureItemEventHandler(OnMeasureItem);
            mi.DrawItem += new DrawItemEventHandler(OnDrawItem);
          }
        }

        void OnMeasureItem(object sender, MeasureItemEventArgs e)
        {
          MenuItem mi = (MenuItem) sender;
          MenuHelper mh = new MenuHelper(mi, e.Graphics, this);

          e.ItemHeight = mh.CalcHeight();
          e.ItemWidth = mh.CalcWidth();
        }

        void OnDrawItem(object sender, DrawItemEventArgs e)
        {
          MenuItem mi = (MenuItem) sender;
          MenuHelper mh = new MenuHelper(mi, e.Graphics, this);
          // Selection is tested as a bit flag, because State can combine several flags such as
          // Selected and Focus.
          bool isSelected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

          // The background is painted before the separator check, so separators get a background
          // too. They then return early and skip the normal menu drawing.
          mh.DrawBackground(e.Bounds, isSelected);
          if (mh.IsSeperator())
          {
            mh.DrawSeperator(e.Bounds);
            return;
          }
          mh.DrawMenu(e.Bounds, isSelected);
        }
	}
}
