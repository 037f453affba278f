using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.Controls.NewControls {
	/// <summary>
	/// Текстовое поле ввода с коллекцией кнопок.
	/// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class ralraRexCollectionButtonEdit : ralraRexTextEdit, IDataIdAware {

		#region Данные класса

		/// <summary>
		/// Список кнопок.
		/// </summary>
		private ralraRexCollectionButtonList buttons = new ralraRexCollectionButtonList();

		/// <summary>
		/// Использовать стилизованные обработчики по умолчанию.
		/// </summary>
		/// 
		[Category("Misc"), Browsable(true), DefaultValue(true),
		Description("Использовать стилизованные обработчики по умолчанию?")]
		public bool UseDefaultStyleEventHandlers
		{
			get { return this.mUseDefaultStyleEventHandlers; }
			set { this.mUseDefaultStyleEventHandlers = value; }
		}
		private bool mUseDefaultStyleEventHandlers = true;

		/// <summary>
		/// Кнопка-действие.
		/// </summary>
		private ralraRexCollectionButton actionButton = null;

		#endregion

		#region Коллекция обработчиков кнопок

		/// <summary>
		/// Событие, вызываемое при нажатии на кнопку, и содержащее аргументы,
		/// позволяющие идентифицировать кнопку точным образом
		/// </summary>
		public event ralraRexCollectionButtonEdit.CollectionButtonClickEventHandler CollectionButtonClick;

		/// <summary>
		/// Делегат события CollectionButtonClick
		/// </summary>
		public delegate void CollectionButtonClickEventHandler(object sender, CollectionButtonEventArgs e);

		#endregion

		#region Свойства

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(true)]
		[Category ("Misc")]
		[Description("Коллекция кнопок")]
		/// <summary>
		/// Коллекция кнопок
		/// </summary>
		public ralraRexCollectionButtonList Buttons
		{
			get { return this.buttons; }
		}
		
		[Description("Кнопка действия. С этой кнопкой синхронизируются свойства Value и ValueId."), Browsable(true), Category("Misc")]
		public System.Windows.Forms.Button ActionButton
		{
			get { return this.actionButton; }
			set 
			{
				// Any Button that is not a ralraRexCollectionButton becomes null here, which stops
				// Value and ValueId from being synced.
				this.actionButton = value as ralraRexCollectionButton;
				if (this.actionButton != null)
				{
					// The button's values overwrite the control's, and the setters then write the
					// same values back to the button.
					this.Value = this.actionButton.Value;
					this.ValueId = this.actionButton.ValueId;
				}
			}
		}

		[Category("Misc"), Browsable(true)]
		[Description("Значение")]		
		/// <summary>
		/// Значение
		/// </summary>
		public override string Value
		{
			get
			{
				/// Делегируем получение значения базовому классу
				return base.Value;
			}
			// The base value is set first, then the action button is synced; with no action button
			// only the text changes.
			set
			{
				/// Делегируем присваивание значения базовому классу
				base.Value = value;

				/// Если определена кнопка действия, синхронизируем ее значение
				if (this.actionButton != null)
				{
					this.actionButton.Value = value;
				}
			}
		}

		/// <summary>
		/// Значение, установленное с помощью сервиса выбора данных
		/// </summary>
		private long _ValueId;

		/// <summary>
		/// Значение, установленное с помощью сервиса выбора данных
		/// </summary>
		public virtual long ValueId
		{
			get	{ return this._ValueId;	}
			set
			{
				/// Запоминаем значение
				this._ValueId = value;

				/// Если определена кнопка действия, синхронизируем ее значение
				if (this.actionButton != null)
				{
					this.actionButton.ValueId = value;
				}
			}
		}

		/// <summary>
		/// Идентификатор члена данных
		/// </summary>
		private string _DataMemberId = string.Empty;

		/// <summary>
		/// Идентификатор члена данных
		/// </summary>
		public virtual string DataMemberId
		{
			get { return this._DataMemberId; }
			set { this._DataMemberId = value;}
		}

		[DefaultValue(null)]
		[Description("Строка последнего поиска")]
		[Category("Misc")]
		[Browsable(false)]
		/// <summary>
		/// Строка последнего поиска
		/// </summary>
		public string LastSearchString
		{
			get { return lastSearchString; }
			set { lastSearchString = value; }
		}

		[Category("Misc"), Browsable(false), DefaultValue(false)]
		[Description("Признак установки значения из шаблона. Используется для настройки порядка обхода.")]
		/// <summary>
		/// Признак установки значения из шаблона
		/// </summary>
		public bool SetFromTemplate
		{
			get { return setFromTemplate; }
			set { setFromTemplate = value; }
		}

		#endregion

		#region Общие методы

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		/// <summary>
		/// Метод заменяет атрибуты указанного окна. Он также устанавливает 32-битовое (long) значение
		/// по указанному смещению в дополнительной памяти окна.
		/// </summary>
		#region SetWindowLongA
		private static extern int SetWindowLongA(
		  IntPtr hWnd,		// Handle to window
		  int nIndex,		// Offset of value to set
		  int dwNewLong		// New value
		);
		#endregion

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		/// <summary>
		/// Метод возвращает 32-битовое (long) значение по указанному смешению дополнительной
		/// памяти окна.
		/// </summary>
		#region GetWindowLongA
		private static extern int GetWindowLongA(
		  IntPtr hWnd,		// Handle to window
		  int nIndex		// Offset value
		);
		#endregion


		/// <summary>
		/// Создание экземпляра класса
		/// </summary>
		public ralraRexCollectionButtonEdit()
			: base()
		{
			InitializeComponent();

			// The list calls a single assigned handler rather than an event, so assigning it again
			// replaces this one.
			this.buttons.OnButtonClick = new EventHandler(this.OnButtonClick);
			// За добавлением кнопок
			this.buttons.CollectionButtonAddEvent += new ralraRexCollectionButtonList.CollectionButtonAddEventHandler(this.OnAddButton);
			// За удалением кнопок
			this.buttons.CollectionButtonRemoveEvent += new ralraRexCollectionButtonList.CollectionButtonRemoveEventHandler(this.OnRemoveButton);
		}

		/// <summary>
		/// Создание экземпляра класса
		/// </summary>
		public ralraRexCollectionButtonEdit( System.ComponentModel.IContainer container )
			: this()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			if (container != null)
			{
				// Adding the control to the container makes the container dispose it.
				container.Add(this);
			}
		}

		/// <summary>
		/// Некоторые установки поумолчанию определенные здесь могут определены как
		/// дополнительные неуниверсальные можно определить их переопределив этот метод
		/// </summary>
		/// <param name="pEventArgs"></param>
		private void ButtonInit(CollectionButtonEventArgs pEventArgs)
		{
			// Each added button gets a reference back to this control.
			pEventArgs.Button.ParentCtrl = this;
		}

		internal void RestoreSelection()
		{
			this.SelectionStart = this.lastSelectionStart;
			this.SelectionLength = this.lastSelectionLength;
		}

		private int lastSelectionStart;
		private int lastSelectionLength;
		/// <summary>
		/// Null until it is set.
		/// </summary>
		private string lastSearchString;

		private bool setFromTemplate;

		private void OnDelete()
		{
			// Both values go through the properties, so the action button is cleared too.
			this.Value = string.Empty;
			this.ValueId = 0;
		}

		/// <summary>
		/// Метод-обработчик событий кнопок, используемый по умолчанию для обработки стандартных
		/// стилей кнопок
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnDefaultButtonClickEventHandler(object sender, EventArgs e)
		{
			// When false, the style actions below are skipped for every button.
			if (!this.UseDefaultStyleEventHandlers)
				return;
			// The check is for the exact type, so buttons of classes derived from
			// ralraRexCollectionButton get no default handling.
			if (sender.GetType() == typeof(ralraRexCollectionButton))
			{
				ralraRexCollectionButton btn = sender as ralraRexCollectionButton;
				switch (btn.ButtonStyle)
				{
					// Default behaves the same as SelectButton.
					case ECollectionButtonStyle.Default:
						this.OnSelectButtonClick(sender, e);
						break;
					
					case ECollectionButtonStyle.SelectButton:
						this.OnSelectButtonClick(sender, e);
						break;
					
					case ECollectionButtonStyle.CloseButton:
						this.OnCloseButtonClick(sender, e);
						break;
					
					case ECollectionButtonStyle.DeleteButton:
						this.OnDeleteButtonClick(sender, e);
						break;

					// CustomButton has no default action; its behaviour comes only from outside
					// subscribers.
					case ECollectionButtonStyle.CustomButton:
						break;

					default:
						break;
				}
			}
		}

		/// <summary>
		/// Обработка нажатия кнопки удаления
		/// </summary>
		public virtual void OnDeleteButtonClick(object sender, EventArgs e)
		{
			this.OnDelete();
		}

		/// <summary>
		/// Обработка нажатия кнопки выбора
		/// </summary>
		public virtual void OnSelectButtonClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Обработка нажатия кнопки закрытия
		/// </summary>
		public virtual void OnCloseButtonClick(object sender, EventArgs e)
		{
		}

		private void OnAddButton(object sender, CollectionButtonEventArgs e)
		{
			// Проверяем
			if (e.Button != null)
			{
				// Инициализируем
				this.ButtonInit(e);
				// Подписываемся на событие нажатия.
				// Смысл подписки на это событие в том, чтобы у кнопки отработка нажатия
				// могла бы зависеть от совокупности состояний всех кнопок, а не от события
				// в отдельно взятой кнопке. Также регистрируем подписчиком дискретного обработчика
				e.Button.Click += new EventHandler(this.OnDefaultButtonClickEventHandler);
				// An added button becomes the action button only while no action button is set.
				if (this.actionButton == null)
				{
					this.ActionButton = e.Button;			
				}
			}
		}

		/// <summary>
		/// A new delegate detaches the one added in OnAddButton, because delegates compare by
		/// target and method.
		/// </summary>
		private void OnRemoveButton(object sender, CollectionButtonEventArgs e)
		{
			// Проверяем
			if (e.Button != null)
			{
				// Удаляем регистрацию супчиком дискретного обработчика нажатия на кнопку
				e.Button.Click -= new EventHandler(this.OnDefaultButtonClickEventHandler);
			}
		}

		/// <summary>
		/// The event is raised only for senders of exactly ralraRexCollectionButton and only when
		/// it has subscribers. The index is the button's position in Buttons.
		/// </summary>
		private void OnButtonClick(object sender, EventArgs e)
		{
			// Проверяем, что нажатие идет от кнопки и есть подписчики события
			if(sender.GetType() == typeof(ralraRexCollectionButton) && this.CollectionButtonClick != null)
			{
				// Вызываем обработчиков
				this.CollectionButtonClick(sender, new CollectionButtonEventArgs(sender as ralraRexCollectionButton, this.buttons.IndexOf(sender as ralraRexCollectionButton)));
			}
		}

		protected override void OnLostFocus(EventArgs e)
		{
			// The selection is saved before the base call so RestoreSelection can put it back.
			// Until the first loss of focus, both values are zero.
			this.lastSelectionStart = this.SelectionStart;
			this.lastSelectionLength = this.SelectionLength;
			base.OnLostFocus(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// KeyDown subscribers run before any shortcut button is clicked.
			base.OnKeyDown(e);
			// A button is clicked only when its shortcut matches the full key data, modifiers
			// included. Every matching button fires, so two buttons with the same shortcut both
			// click.
			foreach (ralraRexCollectionButton btn in this.Buttons)
			{
				if (e.KeyData == btn.ButtonShortcut)
				{
					btn.PerformClick();
				}
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			// The base call comes first so the window handle exists before it is used below.
			base.OnHandleCreated(e);
			// The offset is one pixel plus the width of every child control; for example, two
			// 20-pixel buttons give 41.
			int offset = 1;
			foreach(Control c in this.Controls)
			{
				offset += c.Width;
			}
			// With no child controls the sum stays at 1, so the vertical scrollbar width is added
			// instead; a 17-pixel scrollbar gives 18.
			if (offset == 1)
			{
				offset += SystemInformation.VerticalScrollBarWidth;
			}

			// определяем структуру и устанавливаем смешение по умолчанию
			Message m = new Message();
			// The offset travels in the upper 16 bits of LParam, so an offset of 41 becomes 41 <<
			// 16 = 2686976 and has to fit in 16 bits. The message goes straight to this control's
			// own WndProc. Afterwards the window style is read and OR-ed with one more bit, so the
			// bits already set are kept.
			m.HWnd = this.Handle;
			m.Msg	= 0xD3;
			m.WParam = (System.IntPtr)2;
			m.LParam = (System.IntPtr)(offset << 16);

			// передаем все сообщения
			this.WndProc(ref m);
			// устанавливаем стиль окна
			ralraRexCollectionButtonEdit.SetWindowLongA(this.Handle, -16, 
			ralraRexCollectionButtonEdit.GetWindowLongA(this.Handle, -16) |
					0x02000000);
		}

		#endregion		

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
