/*
 * Implements an owner-drawn context menu that paints its own item backgrounds and routes key
 * combinations to menu items. Key handling works through a table from key combinations to menu
 * items; a KeyDown handler on the menu's source control looks up that table and clicks a matching
 * item. The source control is found lazily, from a cached field, the base SourceControl, or a
 * search of containerControl's child tree. A 500 ms timer retries that search until it succeeds
 * and then runs InitializeMenu, which OnPopup also runs. Measuring and drawing go through GetInfo
 * and MenuHelperEx, with item text as the lookup key.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
namespace ralraRex.Controls
{
	using ralraRex.CommonEx.Msg;

	/// <summary>
	/// 自定义的右键菜单类，ePlus版本。
	/// 
	/// 规则如下：
	/// 
	/// 1、用MenuItem的Text属性来进行匹配。
	/// 2、如果需要对所有的控件的Context菜单进行统一管理，则把contextmenu的containerControl属性指向主Form，
	///    此时，需要对每一个contextmenu的sourceControl赋值。
	/// 3、如果该菜单只属于一个容器，则不需要设定containerControl和sourceControl。
	///
	/// </summary>
	public class ralraRexContextMenu : ContextMenu
	{
		private const int SEPERATOR_HEIGHT	= 8;
		private const int BORDER_VERTICAL	= 2;
		private const int LEFT_MARGIN		= 4;
		private const int RIGHT_MARGIN		= 6;
		private const int SHORTCUT_MARGIN	= 20;
		private const int ARROW_MARGIN		= 12;
		/// <summary>
		/// Stays zero until ImageListEnabled is assigned, so the image column is then only 10
		/// pixels wide.
		/// </summary>
		private Size iconSize;

		private const int BULLET_DIAMETER	= 7;

        /// <summary>
        /// 右键菜单的字体
        /// </summary>
        private Font menuFont = SystemInformation.MenuFont;

        /// <summary>
        /// 菜单条的颜色
        /// </summary>
        private Color barColor = Color.FromArgb(184, 209, 248);

        /// <summary>
        /// 菜单是高亮的时候的颜色
        /// </summary>
        private Color highlightColor = Color.FromArgb(255, 238, 194);

        /// <summary>
        /// 菜单的背景颜色
        /// </summary>
        private Color backColor = Color.FromArgb(246, 246, 246);

        /// <summary>
        /// 选项选中时的颜色
        /// </summary>
        private Color checkFillColor = Color.FromArgb(255, 192, 111);

        /// <summary>
        /// 菜单的分割线颜色
        /// </summary>
        private Color separatorColor = Color.FromArgb(134, 161, 211);

        /// <summary>
        /// 短调键和菜单项数组的映射
        /// </summary>
        private Hashtable shortKeys = new Hashtable();

        /// <summary>
        /// 图片背景左侧的颜色
        /// </summary>
        private Color imageBackColorLeft = Color.FromArgb(227, 239, 255);

        /// <summary>
        /// 图片背景右侧的颜色
        /// </summary>
        private Color imageBackColorRight = Color.FromArgb(135, 173, 228);

        /// <summary>
        /// 菜单项背景色
        /// </summary>
        private Color selectedBackColor = Color.FromArgb(255, 135, 173, 228);

        /// <summary>
        /// 菜单项边框色
        /// </summary>
        private Color selectedRectangleColor = Color.FromArgb(255, 20, 173, 228);

        /// <summary>
        /// 是否绘制菜单边框
        /// </summary>
        private bool drawSeletedRectangle = true;
		/// <summary>
		/// The designer setup runs first so components exists before the polling timer starts.
		/// </summary>
		public ralraRexContextMenu()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();

			InitTimer();
		}

		/// <summary>
		/// Polls every 500 ms because the source control may not be attached or findable when the
		/// menu is constructed.
		/// </summary>
		private void InitTimer()
		{
			timer = new Timer();
			timer.Interval	= 500;
			timer.Start();
			timer.Tick		+= new EventHandler(InitializeOnTimer);
		}

		/// <summary>
		/// Registers the menu with the container so it is disposed along with the container.
		/// </summary>
		public ralraRexContextMenu(IContainer container) : this()
		{
			container.Add(this);
		}

		/// <summary>
		/// Uses the built-in MenuItem.Shortcut rather than the custom key table.
		/// </summary>
		public MenuItem AddMenuItem(string text, Shortcut shortCut, EventHandler onClick)
		{
			MenuItem item = this.MenuItems.Add(text, onClick);
			item.Shortcut = shortCut;

			return item;
		}
		   
		/// <summary>
		/// Registers the key in this menu's own table, so it fires through the source control's
		/// KeyDown rather than the menu's Shortcut property.
		/// </summary>
		public MenuItem AddMenuItem(string text, Keys shortKey, EventHandler onClick)
		{
			MenuItem item = this.MenuItems.Add(text, onClick);
			SetMenuShortKey(item, shortKey);
			return item;
		}

		/// <summary>
		/// 为右键菜单设置快捷键
		/// </summary>
		/// <param name="menuItem"></param>
		/// <param name="shortKey"></param>
		private void SetMenuShortKey(MenuItem menuItem, Keys shortKey)
		{
			// Removing before adding keeps one subscription per control; two delegates with the
			// same target and method compare equal, so the removal finds an earlier one.
			KeyEventHandler ke	= new KeyEventHandler(SourceControl_KeyPress);
			Control control		= GetSourceControl();
			if (control != null)
			{
				control.KeyDown		-= ke;
				control.KeyDown		+= ke;
			}
			// The mapping is stored even if no source control is found yet; the handler is
			// attached later by InitializeCommands when a command manager is present.
			AddMenuItemShortKey(menuItem, shortKey);
		}

		/// <summary>
		/// 源控件的按键事件处理函数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SourceControl_KeyPress(object sender, KeyEventArgs e)
		{
			// KeyCode carries no modifier bits, so they are OR'd in to match table keys; Ctrl+S
			// becomes Keys.S | Keys.Control.
			Keys args	= e.KeyCode;
			if (e.Shift)
				args	|= Keys.Shift;
			if (e.Alt)
				args	|= Keys.Alt;
			if (e.Control)
				args	|= Keys.Control;
			ArrayList list		= (ArrayList)shortKeys[args];
			if (list != null)
			{
				// Raised whenever the combination is mapped, even if no listed item turns out to
				// be enabled.
				if (commandExecuting != null)
					commandExecuting(this, new EventArgs());
				// Only the first enabled item in the list is clicked; later items sharing the same
				// key are skipped.
				foreach(MenuItem item in list)
				{
					if ( item != null )
					{
						if (item.Enabled)
						{
							item.PerformClick();
							break;
						}
					}
				}
			}
		}

		public bool DrawSeletedRectangle
		{
			get { return drawSeletedRectangle; }
			set { drawSeletedRectangle = value; }
		}

		public Color SelectedBackColor
		{
			get{return selectedBackColor;}
			set{selectedBackColor = value;}
		}

		/// <summary>
		/// 右键菜单的图片颜色，左侧
		/// </summary>
		public System.Drawing.Color ImageBackColorLeft
		{
			get{return imageBackColorLeft;}
			set{imageBackColorLeft = value;}
		}

		/// <summary>
		/// 右键菜单的图片颜色，右侧
		/// </summary>
		public System.Drawing.Color ImageBackColorRight
		{
			get{return imageBackColorRight;}
			set{imageBackColorRight = value;}
		}

		public ImageList ImageListEnabled
		{
			get{return imageListEnabled;}
			set
			{
				imageListEnabled	= value;
				// A null image list falls back to the system small icon size, which sets the width
				// of the drawn image column.
				iconSize			= imageListEnabled == null
										? SystemInformation.SmallIconSize 
										: imageListEnabled.ImageSize;
			}
		}

		public ImageList ImageListDisabled
		{
			get{return imageListDisabled;}
			set{imageListDisabled = value;}
		}

		/// <summary>
		/// Runs initialization on every popup, so items added after construction are owner-drawn
		/// too.
		/// </summary>
		protected override void OnPopup(EventArgs e)
		{
			// 初始化右键菜单
			InitializeMenu();
			base.OnPopup (e);
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private System.ComponentModel.Container components;

		private Timer timer;

		private ImageList imageListEnabled;
		private ImageList imageListDisabled;

		private IImageManager menuManager;

		private ContainerControl containerControl;
		public ContainerControl ContainerControl
		{
			get { return containerControl; }
			set { containerControl = value; }
		}

		private Control sourceControl;

		public void SetSourceControl(Control control)
		{
			sourceControl	= control;
		}

		/// <summary>
		/// Copies both image lists from the manager and also adopts it as the command manager when
		/// it implements ICommandManager; assigning null leaves the current lists and command
		/// manager unchanged.
		/// </summary>
		public IImageManager MainMenuManager
		{
			get { return menuManager; }
			set 
			{ 
				menuManager = value; 
				if (menuManager != null)
				{
					ImageListEnabled	= menuManager.ImageEnabled;
					ImageListDisabled	= menuManager.ImageDisabled;
				}

				if ( menuManager is ICommandManager )
				{
					this.CommandManager = (ICommandManager)menuManager;
				}
			}
		}

		private ICommandManager commandManager;

		public ICommandManager CommandManager
		{
			get { return commandManager; }
			set { commandManager = value; }
		}

		private event EventHandler commandExecuting;

		public event EventHandler CommandExecuting
		{
			add { commandExecuting += value; }
			remove { commandExecuting -= value; }
		}

		/// <summary>
		/// Resolution order: cached field, then the base SourceControl, then a depth-first search
		/// from containerControl; any non-null result is cached.
		/// </summary>
		private Control GetSourceControl()
		{
			if (sourceControl == null)
			{
				sourceControl	= this.SourceControl;
				if (sourceControl == null)
				{
					sourceControl	= FindSourceControl();
				}
			}
			return sourceControl;
		}

		private Control FindSourceControl()
		{
			return FindSourceControl(containerControl);
		}

		/// <summary>
		/// Returns the first control in depth-first order whose ContextMenu is this menu, checking
		/// the parent before its children.
		/// </summary>
		private Control FindSourceControl(Control control)
		{
			if (control == null)
				return null;
			if (control.ContextMenu == this)
				return control;

			foreach (Control child in control.Controls)
			{
				Control temp	= FindSourceControl(child);
				if (temp != null)
					return temp;
			}
			return null;
		}

		public void InitializeMenu()
		{
			if (sourceControl == null)
			{
				sourceControl	= GetSourceControl();
			}

			// Without a source control nothing is set up; the timer or the next popup tries again.
			if (sourceControl == null)
				return;

			// Falls back to the shared command manager instance, which also supplies image lists
			// through the MainMenuManager setter.
			if (MainMenuManager == null)
				MainMenuManager	= StaticCommandManager.Instance;

			// Only top-level items are made owner-drawn; submenu items are not visited. Handlers
			// are removed first so repeated popups do not stack subscriptions.
			foreach (MenuItem item in this.MenuItems)
			{
				item.OwnerDraw		= true;
				item.MeasureItem	-= new MeasureItemEventHandler(this.OnMeasureItem);
				item.DrawItem		-= new DrawItemEventHandler(this.OnDrawItem);

				item.MeasureItem	+= new MeasureItemEventHandler(this.OnMeasureItem);
				item.DrawItem		+= new DrawItemEventHandler(this.OnDrawItem);
			}

			InitializeCommands();
		}

		private void InitializeCommands()
		{
			if (sourceControl == null)
				return;

			if (commandManager != null)
			{
				sourceControl.KeyDown	-= new KeyEventHandler(SourceControl_KeyPress);
				sourceControl.KeyDown	+= new KeyEventHandler(SourceControl_KeyPress);
				// Each item's shortcut comes from its command manager entry, or from the item's
				// own Shortcut when no entry matches.
				foreach (MenuItem item in this.MenuItems)
				{
					ActionItem command	= GetInfo(item);
					if (command.ShortKey != Keys.None)
					{
						AddMenuItemShortKey(item, command.ShortKey);
					}
				}
			}
		}

		/// <summary>
		/// 建立的右键菜单项和快捷键之间的映射关系
		/// </summary>
		/// <param name="menuItem"></param>
		/// <param name="shortKey"></param>
		private void AddMenuItemShortKey(MenuItem menuItem, Keys shortKey)
		{
			// One key can map to several items; a menu item already in the list is not added
			// again.
			ArrayList list	= shortKeys[shortKey] as ArrayList;
			if (list == null)
			{
				list	= new ArrayList();
				shortKeys[shortKey]	= list;
			}
			if (!list.Contains(menuItem))
				list.Add(menuItem);
		}

		private void InitializeComponent()
		{
			components	= new System.ComponentModel.Container();
		}

		/// <summary>
		/// 转换菜单项为命令项
		/// </summary>
		/// <param name="menuItem"></param>
		/// <returns></returns>
		private ActionItem GetInfo(MenuItem menuItem)
		{
			// The command manager is looked up by the item's exact Text, including any '#' suffix.
			ActionItem result	= null;
			if (commandManager != null)
			{
				result			= commandManager[menuItem.Text];
			}
			if (result == null)
			{
				string text		= menuItem.Text;
				int iconIndex	= -1;
				// The part after the first '#' is an icon index and must parse as an integer:
				// "Save#3" gives text "Save" and icon 3. A text with no '#' gets icon -1.
				string[] texts	= text.Split('#');
				if (texts.Length > 1)
				{
					text		= texts[0];
					iconIndex	= int.Parse(texts[1]);
				}

				result			= new ActionItem(
										text, 
										iconIndex, 
										text,
										text,
										(Keys)menuItem.Shortcut);
			}
			
			return result;
		}

		private void InitializeOnTimer(object sender, EventArgs e)
		{
			// Stopped first so a slow search does not overlap the next tick; it restarts only when
			// no source control was found.
			timer.Stop();

			sourceControl	= GetSourceControl();

			if (sourceControl != null)
			{
				InitializeMenu();
				// After success the handler is detached and the timer reference dropped, so
				// initialization through the timer happens once.
				timer.Tick	-= new EventHandler(InitializeOnTimer);
				timer		= null;
				return;
			}
			timer.Start();
		}


		private void OnMeasureItem(object sender, MeasureItemEventArgs e)
		{
			MenuItem item				= ((MenuItem)sender);
			ActionItem info				= GetInfo(item);

			// Item size comes from MenuHelperEx, using the same ActionItem lookup as drawing so
			// measurement and painting agree.
			MenuHelperEx helper			= new MenuHelperEx(item, info, e.Graphics, ImageListEnabled);
			e.ItemHeight				= helper.CalcHeight();
			e.ItemWidth					= helper.CalcWidth();
		}

		
		/// <summary>
		/// 绘制背景
		/// </summary>
		/// <param name="gfx">绘图接口</param>
		/// <param name="menuItem">菜单项</param>
		/// <param name="bounds">绘图范围</param>
		/// <param name="selected">菜单项是否被选中</param>
		public void DrawBackground(Graphics gfx, MenuItem menuItem, Rectangle bounds, bool selected)
		{
			// A selected but disabled item is painted like an unselected one.
			if (selected && menuItem.Enabled)
			{
				gfx.FillRectangle(new SolidBrush(selectedBackColor), bounds);
				if (drawSeletedRectangle)
					gfx.DrawRectangle(new Pen(new SolidBrush(selectedRectangleColor)), Rectangle.Inflate(bounds, -1, -1)); 
			}
			else
			{
				gfx.FillRectangle(SystemBrushes.Menu, bounds);
				// The image column is 4 + icon width + 6 pixels wide, so 16-pixel icons give a
				// 26-pixel column. The icon width comes from iconSize, which falls back to the
				// system small icon size when there is no image list.
				Rectangle imageBackRect		= new Rectangle(bounds.Left, bounds.Top, LEFT_MARGIN + iconSize.Width + RIGHT_MARGIN, bounds.Height);

				// An angle of 0 runs the gradient horizontally from the left color to the right
				// color across the image column.
				Brush backBrush				=new System.Drawing.Drawing2D.LinearGradientBrush(imageBackRect, imageBackColorLeft, imageBackColorRight, 0.0f);
				gfx.FillRectangle(backBrush, imageBackRect);
			}
		}

		/// <summary>
		/// 绘制事件，回绘制背景，菜单文字，分割线，快捷键文字
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			MenuItem item				= ((MenuItem)sender);
			// Selection is tested as one flag because other DrawItemState bits can be set
			// alongside it.
			bool selected				= ((e.State & DrawItemState.Selected) == DrawItemState.Selected);
			ActionItem info				= GetInfo(item);

			MenuHelperEx helper			= new MenuHelperEx(item, info, e.Graphics, ImageListEnabled);
			// The background is painted first so the separator or text drawn by the helper lands
			// on top of it.
			DrawBackground(e.Graphics, item, e.Bounds, selected);
			
			if (helper.IsSeperator())
			{
				helper.DrawSeperator(e.Bounds);
				return;
			}
			
			helper.DrawMenu(e.Bounds, selected);
		}
	}


	/// <summary>
	/// 支持icon对象的菜单项，ePlus版本。
	/// </summary>
	public class ralraRexMenuItem : MenuItem
	{
		private ImageList imageList;
		private int imageIndex = 0;
		private Image image;
		public ImageList ImageList
		{
			get{return imageList;}
			set{imageList = value;}
		}

		/// <summary>
		/// Out-of-range or negative values are ignored, and the setter has no effect while
		/// ImageList is null; a valid index also updates Image.
		/// </summary>
		public int ImageIndex
		{
			get{return imageIndex;}
			set
			{
				if (ImageList != null && value >= 0 && ImageList.Images.Count > value)
				{
					this.imageIndex = value;
					this.image = ImageList.Images[value];
				}
			}
		}

		public System.Drawing.Image Image
		{
			get{return image;}
			// Setting Image directly does not change ImageIndex, so the two can disagree.
			set
			{
				this.image = value;
			}
		}
	}

}
