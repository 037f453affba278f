/*
 * Supplies one shared command manager whose constructor fills the base CommandManager with a fixed
 * table of actions, each built from a lowercase name, a number, two captions and a keyboard
 * shortcut. Callers normally reach it through the lazily created Instance property. The two
 * image-list properties are re-declared only so the designer's Properties window hides them, and
 * ToolboxItem(false) keeps the class out of the Toolbox.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace ralraRex.Controls
{
	/// <summary>
	/// Summary description for StaticCommandManager.
	/// </summary>
	[ToolboxItem(false)]
	public class StaticCommandManager : CommandManager
	{
		/// <summary>
		/// Backing field for Instance; it stays null until the first read of that property.
		/// </summary>
		private static StaticCommandManager instance;

		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Returns the shared manager, creating it on first access; every later read returns the
		/// same object, so this path builds the action table once.
		/// </summary>
		public static StaticCommandManager Instance
		{
			get
			{
				// The first caller to see null creates the manager, which runs the whole
				// constructor and its table below.
				if (instance == null)
					instance = new StaticCommandManager();

				// Every read after the first skips creation and returns the stored object.
				return instance;
			}
		}

		/// <summary>
		/// Overridden only to attach Browsable(false); both accessors forward to the base, so
		/// behaviour is unchanged and only the Properties window changes.
		/// </summary>
		[Browsable(false)]
		public override ImageList ImageEnabled
		{
			get { return base.ImageEnabled; }
			set { base.ImageEnabled = value; }
		}

		/// <summary>
		/// Same pattern as ImageEnabled: pure forwarding to the base, hidden from the Properties
		/// window.
		/// </summary>
		[Browsable(false)]
		public override ImageList ImageDisabled
		{
			get { return base.ImageDisabled; }
			set { base.ImageDisabled = value; }
		}

		/// <summary>
		/// Public, so calling new StaticCommandManager() directly yields a separate manager with
		/// its own copy of the table instead of the object returned by Instance.
		/// </summary>
		public StaticCommandManager()
		{
			// Hands all actions in one array to the base class's InitCommandItemInfos. Each
			// shortcut is a Keys value, and modifiers are combined with bitwise OR, for example
			// Keys.Shift | Keys.Delete. Numbers and shortcuts are not unique in this table. Both
			// 'add' and 'new' use 1 and Insert, while 'settings' and 'managesettings' both use 15.
			// A change to one of these entries therefore does not carry over to its twin.
			InitCommandItemInfos(new ActionItem[] {
					 new ActionItem("refresh", 0, "Обновить                    ", "Обновить", Keys.F12),
					 new ActionItem("add", 1, "Добавить...", "Добавить", Keys.Insert),
					 new ActionItem("new", 1, "Добавить...", "Добавить", Keys.Insert),
					 new ActionItem("edit", 2, "Исправить...", "Исправить", Keys.F2),
					 new ActionItem("copy", 3, "Размножить...", "Размножить", Keys.F5),
					 new ActionItem("delmark", 4, "Пометить на удаление", "Пометить на удаление",  Keys.Delete),
					 new ActionItem("del", 5, "Удалить", "Удалить",  Keys.Shift | Keys.Delete),
					 new ActionItem("delrest", 6, "Восстановить", "Восстановить",  Keys.Shift | Keys.Delete),
					 new ActionItem("setproc", 7, "Отработать", "Отработать",  Keys.F3),
					 new ActionItem("setsave", 8, "Отменить отработку", "Отменить отработку",  Keys.Shift | Keys.F3),
					 new ActionItem("save2res", 9, "Зарезервировать", "Зарезервировать",  Keys.Shift | Keys.Escape),
					 new ActionItem("res2save", 10, "Снять с резерва", "Снять с резерва",  Keys.Shift | Keys.F4),
					 new ActionItem("proc2res", 11, "Отменить отработку и поставить в резерв", "Отменить отработку и поставить в резерв",  Keys.F4),

           new ActionItem("storemove", 12, "Движение товара", "Движение товара",  Keys.F11),
					 new ActionItem("deferall", 30, "Резервирование по отсроченному обслуживанию", "Резервирование по отсроченному обслуживанию", Keys.Control | Keys.F4 | Keys.Shift),
					 new ActionItem("relexpres", 31, "Снятие просроченных резервов", "Снятие просроченных резервов",  Keys.Alt | Keys.ShiftKey | Keys.LButton | Keys.RButton),

					 new ActionItem("printgrid", 27, "Печать журнала", "Печать журнала",  Keys.Control | Keys.G),
					 new ActionItem("settings", 15, "Настройка вида", "Настройка вида",  Keys.Shift | Keys.F12),
					 new ActionItem("managesettings", 15, "Управление настройками", "Управление настройками",  Keys.Shift | Keys.Control | Keys.F12),

					 new ActionItem("impnakl", 16, "Импорт накладных", "Импорт накладных",  Keys.Control | Keys.I),
					 new ActionItem("expactret", 16, "Экспорт актов возврата", "Экспорт актов возврата",  Keys.Control | Keys.E),
					 new ActionItem("send_to_cod", 17, "Выгрузить в ЦОД...", "Выгрузить в ЦОД...",  Keys.Control | Keys.S),
           new ActionItem("check_cod_resp", 28, "Отчет из ЦОД", "Отчет из ЦОД",  Keys.Control | Keys.R),
					 new ActionItem("coderrors", 25, "Ошибки загрузки в ЦОД", "Ошибки загрузки в ЦОД",  Keys.Control | Keys.V),
					 new ActionItem("show_goods_null", 18, "Отображать товары с нулевым остатком", "Отображать товары с нулевым остатком",  Keys.Control | Keys.S),
					 new ActionItem("show_lots_null", 32, "Отображать партии с нулевым остатком", "Отображать партии с нулевым остатком",  Keys.Control | Keys.R),
					 new ActionItem("return", 19, "Возврат", "Возврат",  Keys.Control | Keys.C),
					 new ActionItem("tie", 20, "Контрагент", "Контрагент",  Keys.Control | Keys.K),
					 new ActionItem("ties", 21, "Группы контрагентов", "Группы контрагентов",  Keys.Control | Keys.J),
					 new ActionItem("nomen", 22, "Номенклатура", "Номенклатура",  Keys.Control | Keys.N),
					 new ActionItem("agent", 23, "Действующее вещество", "Действующее вещество",  Keys.Control | Keys.W),
					 new ActionItem("doctors", 24, "Врачи", "Врачи",  Keys.Control | Keys.V),
					 new ActionItem("docmove", 29, "Переместить документ", "Переместить документ",  Keys.F6),
					 new ActionItem("search", 33, "Поиск", "Поиск",  Keys.Control | Keys.F),
             new ActionItem("repprint", 13, "Печать", "Печать",  Keys.Control | Keys.P),
					 new ActionItem("reports", 14, "Отчеты", "Отчеты",  Keys.Control | Keys.R),
					 new ActionItem("repparty", 14, "Движение товара по партии", "Движение товара по партии",  Keys.Control | Keys.L),
					 new ActionItem("repdocum", 14, "Движение товара по документу", "Движение товара по документу",  Keys.Control | Keys.D),
           new ActionItem("view_detail", 14, "Просмотр деталей", "Просмотр деталей",  Keys.Control | Keys.D),
           new ActionItem("send_package", 17, "Послать пакет", "Послать пакет",  Keys.Control | Keys.S),
           new ActionItem("receive", 20, "Получить сессию...", "Получить сессию",  Keys.Insert),
             new ActionItem("import_session", 32, "Принять сессию...", "Принять сессию",  Keys.Control | Keys.R),
             new ActionItem("import_doc", 32, "Принять документ...", "Принять документ",  Keys.Control | Keys.R),
             new ActionItem("save", 20, "Сохранить...", "Сохранить",  Keys.F2),
             new ActionItem("send_to_ftp", 20, "Отправить по ftp", "Отправить по ftp",  Keys.Control | Keys.F),
             new ActionItem("create_exp", 1, "Создать сессию...", "Создать сессию",  Keys.Insert),
             new ActionItem("ftp_receive", 1, "Получить по FTP...", "Получить по FTP",  Keys.Control | Keys.F),
             new ActionItem("print_badge", 13, "Распечатать бейдж", "Распечатать бейдж",  Keys.Control | Keys.P),
						 new ActionItem("create_lic_file", 13, "Создать файл лицензии", "Создать файл лицензии",  Keys.Control | Keys.L),
						 new ActionItem("add_like", 1, "Копировать", "Копировать",  Keys.Control | Keys.Shift | Keys.Insert),
						 new ActionItem("import", 32, "Импорт...", "Импорт",  Keys.Control | Keys.R),
						 new ActionItem("export", 1, "Экспорт...", "Экспорт",  Keys.Insert)
            });
		}
	}
}
