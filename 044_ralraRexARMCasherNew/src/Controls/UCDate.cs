using System;
using System.Windows.Forms;
using ralraRex.ARMCommon.Controls;
using ralraRex.ARMUtils;
using ralraRex.MetaData.Controls;

namespace ralraRex.ARMCasherNew.Controls
{
	public partial class UCDate : UserControl
	{
		/// <summary>
		/// Called after either field changes, once the range has been corrected.
		/// </summary>
		private EventHandler _handler;

		public UCDate()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only one handler is kept; a new call replaces it, and null stops notifications.
		/// </summary>
		public void SetEventHandler(EventHandler handler)
		{
			_handler = handler;
		}

		#region Обработчики событий полей ввода

		/// <summary>
		/// Событие выбора даты начала.
		/// </summary>
		/// <param name="sender">Источник события</param>
		/// <param name="e">Параметры события</param>
		private void dtpDateFrom_ValueChanged(object sender, EventArgs e)
		{
			// Корректируем дату конца
			CorrectDateTo();

			// Обработка события выбора продаж за выбранный период
			if (_handler != null)
				_handler(sender, e);
		}

		/// <summary>
		/// Событие выбора даты конца.
		/// </summary>
		/// <param name="sender">Источник события</param>
		/// <param name="e">Параметры события</param>
		private void dtpDateTo_ValueChanged(object sender, EventArgs e)
		{
			// Корректируем дату начала
			CorrectDateFrom();

			// Обработка события выбора продаж за выбранный период
			if (_handler != null)
				_handler(sender, e);
		}

		/// <summary>
		/// Обработка нажатия кнопки клавиатуры в поле начала периода.
		/// </summary>
		/// <param name="sender">Объект вызвавший событие.</param>
		/// <param name="e">Аргументы события</param>
		private void dtpDateFrom_KeyDown(object sender, KeyEventArgs e)
		{
			// Проверка нажата ли клавиша <Enter>
			if (e.KeyCode == Keys.Return)
				CorrectDateTo();
		}

		/// <summary>
		/// Обработка нажатия кнопки клавиатуры в поле окончания периода.
		/// </summary>
		/// <param name="sender">Объект вызвавший событие.</param>
		/// <param name="e">Аргументы события</param>
		private void dtpDateTo_KeyDown(object sender, KeyEventArgs e)
		{
			// Проверка нажата ли клавиша <Enter>
			if (e.KeyCode == Keys.Return)
			{
				// Start is pulled back before EnterPressedEvent so subscribers see start no later
				// than finish.
				CorrectDateFrom();
				if (EnterPressedEvent != null)
					EnterPressedEvent(sender, e);
			}
		}

		/// <summary>
		/// Корректировка даты конца периода.
		/// </summary>
		private void CorrectDateTo()
		{
			// Если дата в поле "с" больше даты в поле "по" то присваиваем дате в поле "по" значение даты из поля "с"
			if (dtpDateFrom.Value > dtpDateTo.Value)
				dtpDateTo.Value = dtpDateFrom.Value;
		}

		/// <summary>
		/// Корректировка даты начала периода
		/// </summary>
		private void CorrectDateFrom()
		{
			// Если дата в поле "по" меньше даты в поле "с" то присваиваем дате в поле "с" значение даты из поля "по"
			if (dtpDateTo.Value < dtpDateFrom.Value)
				dtpDateFrom.Value = dtpDateTo.Value;
		}

		#endregion Обработчики событий полей ввода

		#region Методы

		/// <summary>
		/// Устанавливаем выбранный интервал дат.
		/// </summary>
		/// <param name="dateFrom">Дата начала интервала.</param>
		/// <param name="dateTo">Дата окончания интервала.</param>
		public void SetDateInterval(DateTime dateFrom, DateTime dateTo)
		{
			// Устанавливаем время на начало и конец суток
			DateTime dateStart = UtilsArm.GetDateWithMinTime(dateFrom);
			DateTime dateFinish = UtilsArm.GetDateWithMaxTime(dateTo);

			// Устанавливаем значение дат
			dtpDateFrom.Value = dateStart;
			// If setting Value raises ValueChanged, start goes first so any pushed finish is then
			// overwritten by the requested one; a finish earlier than start pulls start back.
			dtpDateTo.Value = dateFinish;
		}

		/// <summary>
		/// Устанавливаем интервал для выбранного дня(случай когда юзер жмакнул на день в календаре).
		/// </summary>
		/// <param name="date">Выбранная дата.</param>
		public void SetOneDayInterval(DateTime date)
		{
			SetDateInterval(date, date);
		}

		/// <summary>
		/// Устанавливаем интервал на текущий день.
		/// </summary>
		public void SetTodayInterval()
		{
			SetOneDayInterval(DateTime.Today);
		}

		#endregion Методы

		#region События

		/// <summary>
		/// Raised only by Enter in the finish field; sender is that field and e its KeyEventArgs.
		/// </summary>
		public event EventHandler EnterPressedEvent;

		#endregion

		#region Получение свойств

		/// <summary>
		/// Получаем фокус.
		/// </summary>
		public bool IsDataFocused
		{
			// True when either date field has focus, not when this control itself does.
			get { return dtpDateFrom.Focused || dtpDateTo.Focused; }
		}

		#endregion Получение свойств
	}
}
