/*
 * Shows replication session telemetry as a banded grid: a date window picked in two editors
 * filters the rows that the controller loads into the grid. On construction the window defaults to
 * the last seven days and the grid is filled at once. Refresh reloads the grid, and recalculate
 * asks the controller to recompute the telemetry and then reloads. Each controller call runs
 * inside a progress form, and any exception is shown to the user instead of being thrown. A custom
 * cell-draw handler replaces the default rendering of most timing columns with stacked begin, end
 * and interval lines, using a bold font prepared once at start-up.
 */
using ReplicationLib.ClassExtension;
using ReplicationUI.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ReplicationUI.Telemetry
{
	public partial class ReplicationSessionTelemetryForm : Form
	{
		/// <summary>
		/// Bold copy of the grid font, used by the cell-draw handler for the creation date and
		/// every interval line. It stays null until InitializeSelf runs, so drawing must not happen
		/// before then.
		/// </summary>
		public Font eAppearanceFont;

		/// <summary>
		/// Lower bound of the telemetry window, kept nowhere but in the "from" date editor: reading
		/// unboxes its EditValue, writing sets the editor. An empty editor gives null, and
		/// UpdateViewTelemetry then leaves out DATE_FROM.
		/// </summary>
		public DateTime? ShowTelemetryFrom
		{
			get
			{
				return (DateTime?)dateEditFrom.EditValue;
			}
			set
			{
				dateEditFrom.EditValue = value;
			}
		}

		/// <summary>
		/// Upper bound of the window, stored in the "to" date editor the same way as
		/// ShowTelemetryFrom; a null value leaves out DATE_TO in the query.
		/// </summary>
		public DateTime? ShowTelemetryTo
		{
			get
			{
				return (DateTime?)dateEditTo.EditValue;
			}
			set
			{
				dateEditTo.EditValue = value;
			}
		}

		public ReplicationSessionTelemetryForm()
		{
			// Must come first: InitializeSelf reads and writes the date editors and the grid font,
			// and all of these are created here.
			InitializeComponent();
			InitializeSelf();
		}

		/// <summary>
		/// Sets the default window, builds the bold font and loads the grid. Calling it again
		/// resets the window to the last seven days, creates a new font and reloads.
		/// </summary>
		public void InitializeSelf()
		{
			// The window covers the seven days up to the moment the form is opened, time of day
			// included. Opened at 10:15, it runs from 10:15 seven days earlier to 10:15 today.
			ShowTelemetryFrom = DateTime.Now.AddDays(-7);
			ShowTelemetryTo = DateTime.Now;
			// The bold flag is OR-ed into the grid font's current style, so an italic grid font
			// gives bold italic and a font already bold stays unchanged.
			eAppearanceFont = new Font(gridControlTelemetry.Font, FontStyle.Bold | gridControlTelemetry.Font.Style);
			// The form passes itself as the sender because no control triggered this first load.
			UpdateViewTelemetry(this);
		}

		private void buttonRefreshGrid_Click(object sender, EventArgs e)
		{
			// The clicked button is passed on as the sender, and UpdateViewTelemetry forwards it
			// to the progress form's Run.
			UpdateViewTelemetry(sender);
		}

		private void buttonRecalcTelemetry_Click(object sender, EventArgs e)
		{
			// Recalculation comes first so that the reload right after it shows the recomputed
			// values. Each step opens its own progress form, and an error in the first does not
			// stop the second.
			RecalcTelemetry(sender);
			UpdateViewTelemetry(sender);
		}


		#region Методы

		/// <summary>
		/// Asks the controller to recompute the telemetry. The request carries only an empty XML
		/// root, so no date window or row limit is sent, and any exception is shown as a message
		/// instead of propagating.
		/// </summary>
		private void RecalcTelemetry(object sender)
		{
			try
			{
				using (ProgressFormWithCancel myForm = new ProgressFormWithCancel("Необходимо подождать", "Выполнение запроса..."))
				{
					// формируем входные параметры в XML
					var queryParams = new XDocument(new XElement("XML"));
					// The controller call is handed to the progress form as a lambda; the form is
					// disposed when the using block ends.
					myForm.Run(this, () => ReplicationSessionTelemetryController.RecalcTelemetry(queryParams), new[] { sender });
				}
			}
			catch (Exception exp)
			{
				exp.ShowMessage();
			}
		}

		/// <summary>
		/// Builds the query XML and replaces the grid's data source with the controller's list. TOP
		/// is always 1500. DATE_FROM and DATE_TO appear only when the matching editor has a value,
		/// since LINQ to XML skips null content. A bound at 2:07:09 PM is written as the eight date
		/// digits, a space, then 14:07:09.
		/// </summary>
		private void UpdateViewTelemetry(object sender)
		{
			try
			{
				using (ProgressFormWithCancel myForm = new ProgressFormWithCancel("Необходимо подождать", "Выполнение запроса..."))
				{
					// формируем входные параметры в XML
					var queryParams = new XDocument(new XElement("XML",
						new XElement("TOP", 1500), 
						ShowTelemetryFrom.HasValue ? new XElement("DATE_FROM", ((DateTime)ShowTelemetryFrom).ToString("yyyyMMdd HH:mm:ss")) : null,
						ShowTelemetryTo.HasValue ? new XElement("DATE_TO", ((DateTime)ShowTelemetryTo).ToString("yyyyMMdd HH:mm:ss")) : null));
					// The new list replaces the old data source as a whole, so rows from the
					// earlier load are not kept.
					myForm.Run(this,()=> gridControlTelemetry.DataSource =  ReplicationSessionTelemetryController.LoadList(queryParams), new[] { sender });
				}
			}
			catch (Exception exp)
			{
				exp.ShowMessage();
			}
		}

		/// <summary>
		/// Draws selected cells by hand. The column's FieldName picks the branch, and each branch
		/// draws right-aligned text and sets Handled so the grid skips its default drawing. Columns
		/// without a branch are drawn normally. Most branches stack three lines at offsets 0, 14
		/// and 28, which fit in the designer's 48-pixel rows: start time, end time, then the
		/// interval in the bold font.
		/// </summary>
		private void gridView1_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			var cellInfo = (e.Cell as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo);
			var gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
			// Leaves the cell to default drawing when the view or the cell info is not of the
			// expected grid type.
			if (gridView == null || cellInfo == null) return;

			// The row object is read straight from the view, because each branch shows several
			// fields of one session and not just the column's bound value.
			var session = gridView.GetRow(e.RowHandle) as REPLICATION_SESSION_TELEMETRY;
			// Дата создания сессии и имя файла
			if (e.Column.FieldName == "CREATED_DATE")
			{
				// Creation date cell: the date is drawn in bold on a 14-pixel band 6 pixels down,
				// and the file name 24 pixels lower, at 30. Far alignment with ellipsis trimming
				// cuts a long file name at the left edge of the cell.
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far,
					Trimming = StringTrimming.EllipsisCharacter
				};
				bounds.Y += 6;
				bounds.Height = 14;
				e.Graphics.DrawString(session.CREATED_DATE.ToString(), eAppearanceFont, drawBrush, bounds, sFormat);
				bounds.Y += 24;
				e.Graphics.DrawString(session.FILE_NAME, e.Appearance.Font, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			if (e.Column.FieldName == "DIRECTION")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				// The band is one font line tall, so each DrawString fills a single line, and the
				// offsets that follow move it down the cell.
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				// Local direction at 4 pixels down, remote direction 25 pixels lower, at 29. A
				// null remote direction gives an empty second line.
				bounds.Y += 4;
				e.Graphics.DrawString(session.DIRECTION.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 25;
				var srtDir = session.REMOTE_DIRECTION == null ? "" : session.REMOTE_DIRECTION.ToString();
				e.Graphics.DrawString(srtDir, e.Appearance.Font, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			if (e.Column.FieldName == "SESSION_STATE")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				// Same layout as the direction cell: local state at 4 and remote state at 29, with
				// an empty string when the remote state is null.
				bounds.Y += 4;
				e.Graphics.DrawString(session.SESSION_STATE.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 25;
				var srtDir = session.REMOTE_SESSION_STATE == null ? "" : session.REMOTE_SESSION_STATE.ToString();
				e.Graphics.DrawString(srtDir, e.Appearance.Font, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			if (e.Column.FieldName == "DATE_OP_2_LOG_ADD")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				e.Graphics.DrawString(session.DATE_OP_2_LOG_ADD.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}
			// Время между логирование и началом создания сессии
			if (e.Column.FieldName == "DATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				// Logging time, session creation start, then their interval. This is the
				// three-line pattern used by all the timing columns below.
				e.Graphics.DrawString(session.DATE_OP_2_LOG_ADD.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				e.Graphics.DrawString(session.RS_CREATE_BEGIN.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				// The interval text comes from a ReplicationLib extension, so its format is set
				// there and not in this form.
				var srtDir = session.DATE_OP_2_LOG_ADD_8_RS_CREATE_BEGIN.ToStringAsInterval();
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			// Создание сессии начало/конец
			if (e.Column.FieldName == "RS_CREATE_DURATION")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				e.Graphics.DrawString(session.RS_CREATE_BEGIN.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				e.Graphics.DrawString(session.RS_CREATE_END.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				var srtDir = session.RS_CREATE_DURATION.ToStringAsInterval();
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			// Время между окончанием создания сессии и началом создания файла
			if (e.Column.FieldName == "RS_CREATE_END_8_RS_GET_DATA_BEGIN")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				e.Graphics.DrawString(session.RS_CREATE_END.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				e.Graphics.DrawString(session.RS_GET_DATA_BEGIN.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				var srtDir = session.RS_CREATE_END_8_RS_GET_DATA_BEGIN.ToStringAsInterval();
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			// Общее время создания файла сессии
			if (e.Column.FieldName == "RS_EXPORT_DURATION")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				e.Graphics.DrawString(session.RS_GET_DATA_BEGIN.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				e.Graphics.DrawString(session.RS_DATA_2_FILE_END.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				var srtDir = session.RS_EXPORT_DURATION.ToStringAsInterval();
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			// время извлечения данных из бд
			if (e.Column.FieldName == "RS_GET_DATA_DURATION")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				e.Graphics.DrawString(session.RS_GET_DATA_BEGIN.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				e.Graphics.DrawString(session.RS_GET_DATA_END.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				// This duration is formatted directly: H gives hours without a leading zero, so a
				// value of 1 h 2 min 3.456 s shows as 1:02:03.456. A null value leaves the third
				// line empty.
				var srtDir = session.RS_GET_DATA_DURATION.HasValue ? session.RS_GET_DATA_DURATION.Value.ToString(@"H:mm:ss.fff") : "";
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			// время сохранения данных в файл
			if (e.Column.FieldName == "RS_DATA_2_FILE_DURATION")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				e.Graphics.DrawString(session.RS_DATA_2_FILE_BEGIN.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				e.Graphics.DrawString(session.RS_DATA_2_FILE_END.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				var srtDir = session.RS_DATA_2_FILE_DURATION.ToStringAsInterval();
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			// время между созданием файла сессии и началом его выкладывания на ГХ.
			if (e.Column.FieldName == "RS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				e.Graphics.DrawString(session.RS_DATA_2_FILE_END.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				e.Graphics.DrawString(session.RS_FILE_SEND_2_GS_BEGIN.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				var srtDir = session.RS_DATA_2_FILE_END_8_RS_FILE_SEND_2_GS_BEGIN_DURATION.ToStringAsInterval();
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			// время отправки файла сессии на ГХ
			if (e.Column.FieldName == "RS_FILE_SEND_2_GS_DURATION")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				e.Graphics.DrawString(session.RS_FILE_SEND_2_GS_BEGIN.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				e.Graphics.DrawString(session.RS_FILE_SEND_2_GS_END.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				var srtDir = session.RS_FILE_SEND_2_GS_DURATION.ToStringAsInterval();
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			// время между окончанием отправки файла сессии в ГХ и началом его загрузки из ГХ.
			if (e.Column.FieldName == "RS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				e.Graphics.DrawString(session.RS_FILE_SEND_2_GS_END.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				e.Graphics.DrawString(session.RS_FILE_LOAD_FROM_GS_BEGIN.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				var srtDir = session.RS_FILE_SEND_2_GS_END_8_RS_FILE_LOAD_FROM_GS_BEGIN_DURATION.ToStringAsInterval();
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			// время загрузки файла сессии из ГХ
			if (e.Column.FieldName == "RS_FILE_LOAD_FROM_GS_DURATION")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				e.Graphics.DrawString(session.RS_FILE_LOAD_FROM_GS_BEGIN.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				e.Graphics.DrawString(session.RS_FILE_LOAD_FROM_GS_END.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				var srtDir = session.RS_FILE_LOAD_FROM_GS_DURATION.ToStringAsInterval();
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			// время между окончанием загрузки файла сессии из ГХ и началом загрузки в БД.
			if (e.Column.FieldName == "RS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				e.Graphics.DrawString(session.RS_FILE_LOAD_FROM_GS_END.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				e.Graphics.DrawString(session.RS_LOAD_START.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				var srtDir = session.RS_FILE_LOAD_FROM_GS_END_8_RS_LOAD_START_DURATION.ToStringAsInterval();
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			// общее время загрузки сессии
			if (e.Column.FieldName == "RS_LOAD_DURATION")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				e.Graphics.DrawString(session.RS_LOAD_START.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				e.Graphics.DrawString(session.RS_LOAD_END.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				// The total load duration uses the same direct H:mm:ss.fff format and prints an
				// empty third line when the value is null.
				var srtDir = session.RS_LOAD_DURATION.HasValue ? session.RS_LOAD_DURATION.Value.ToString(@"H:mm:ss.fff") : "";
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			// время загрузки из XML в TEMP
			if (e.Column.FieldName == "RS_LOAD_XML2TEMP_DURATION")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				e.Graphics.DrawString(session.RS_LOAD_XML2TEMP_START.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				e.Graphics.DrawString(session.RS_LOAD_XML2TEMP_END.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				var srtDir = session.RS_LOAD_XML2TEMP_DURATION.HasValue ? session.RS_LOAD_XML2TEMP_DURATION.Value.ToString(@"H:mm:ss.fff") : "";
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			// время подготовительных действий перед загрузкой
			if (e.Column.FieldName == "RS_LOAD_PREIMPORT_DURATION")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				e.Graphics.DrawString(session.RS_LOAD_PREIMPORT_START.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				e.Graphics.DrawString(session.RS_LOAD_PREIMPORT_END.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				var srtDir = session.RS_LOAD_PREIMPORT_DURATION.HasValue ? session.RS_LOAD_PREIMPORT_DURATION.Value.ToString(@"H:mm:ss.fff") : "";
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			// время вставки данных из TEMP в БД
			if (e.Column.FieldName == "RS_LOAD_TEMP2DB_DURATION")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				e.Graphics.DrawString(session.RS_LOAD_TEMP2DB_START.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				e.Graphics.DrawString(session.RS_LOAD_TEMP2DB_END.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				var srtDir = session.RS_LOAD_TEMP2DB_DURATION.HasValue ? session.RS_LOAD_TEMP2DB_DURATION.Value.ToString(@"H:mm:ss.fff") : "";
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			// время очистки служебных данных
			if (e.Column.FieldName == "RS_CLEAR_PATH_DURATION")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				// No start or end lines are drawn for this column. The band moves down two lines,
				// so the duration still lands on the third line, level with the interval lines in
				// the other columns.
				bounds.Y += 14;
				bounds.Y += 14;
				var srtDir = session.RS_CLEAR_PATH_DURATION.HasValue ? session.RS_CLEAR_PATH_DURATION.Value.ToString(@"H:mm:ss.fff") : "";
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

			// время постзагрузочной обработки RS_LOAD_COMPLETION 
			if (e.Column.FieldName == "RS_LOAD_COMPLETION_DURATION")
			{
				var drawBrush = new SolidBrush(e.Appearance.ForeColor);
				var bounds = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Appearance.Font.Height);
				var sFormat = new StringFormat
				{
					Alignment = StringAlignment.Far
				};
				// Post-load completion start, end and duration. The duration uses the direct
				// H:mm:ss.fff format, and a null value leaves the line empty.
				e.Graphics.DrawString(session.RS_LOAD_COMPLETION_START.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				e.Graphics.DrawString(session.RS_LOAD_COMPLETION_END.ToString(), e.Appearance.Font, drawBrush, bounds, sFormat);
				bounds.Y += 14;
				var srtDir = session.RS_LOAD_COMPLETION_DURATION.HasValue ? session.RS_LOAD_COMPLETION_DURATION.Value.ToString(@"H:mm:ss.fff") : "";
				e.Graphics.DrawString(srtDir, eAppearanceFont, drawBrush, bounds, sFormat);
				e.Handled = true;
				return;
			}

		}

		#endregion

		/// <summary>
		/// The designer creates this button hidden, so this handler runs only after the button is
		/// made visible.
		/// </summary>
		private void ButtonExport2Excel_Click(object sender, EventArgs e)
		{
			Export2Excel(sender);
		}

		/// <summary>
		/// Hands the grid control and an empty XML root to the controller, which performs the
		/// export. Exceptions are shown as a message, and no progress form is used here.
		/// </summary>
		private void Export2Excel(object sender)
		{
			try
			{
				// формируем входные параметры в XML
				var queryParams = new XDocument(new XElement("XML"));

				ReplicationSessionTelemetryController.Export2Excel(queryParams, gridControlTelemetry);
			}
			catch (Exception exp)
			{
				exp.ShowMessage();
			}
		}
	}
}
