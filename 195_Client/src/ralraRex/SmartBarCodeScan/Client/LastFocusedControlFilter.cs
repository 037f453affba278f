using System;
using System.Windows.Forms;

namespace ralraRex.SmartBarCodeScan.Client
{
	/// <summary>
	/// Фильтр сообщений окна сканирования: запоминает последний элемент, получивший фокус или щелчок,
	/// и состояние CapsLock; на время модальных окон отключается (Ignore). editorType - поле ввода
	/// редакторов окна: ввод сканера в нём не перехватывается (это решает окно по GetFocusedControl).
	/// </summary>
	public class LastFocusedControlFilter : IMessageFilter
	{
		private const int WM_KEYDOWN = 0x100;
		private const int WM_LBUTTONDOWN = 0x201;
		private const int WM_SETFOCUS = 0x7;

		private readonly Type editorType;
		private Control lastFocused;

		public LastFocusedControlFilter(Type editorType)
		{
			this.editorType = editorType;
		}

		/// <summary>Пока true, фильтр ничего не запоминает.</summary>
		public bool Ignore { get; set; }

		/// <summary>Включён ли CapsLock (обновляется по нажатиям клавиш).</summary>
		public bool CapsLock { get; set; }

		/// <summary>Последний элемент с фокусом: текущий фокусный элемент, иначе запомненный.</summary>
		public Control GetFocusedControl()
		{
			Control focused = FindFocused();
			return focused ?? lastFocused;
		}

		private static Control FindFocused()
		{
			Form form = Form.ActiveForm;
			Control control = form;
			while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
				control = ((ContainerControl)control).ActiveControl;
			return control == form ? null : control;
		}

		public bool PreFilterMessage(ref Message m)
		{
			if (Ignore)
				return false;
			switch (m.Msg)
			{
				case WM_KEYDOWN:
					if ((Keys)(int)m.WParam == Keys.CapsLock)
						CapsLock = !CapsLock;
					break;
				case WM_SETFOCUS:
				case WM_LBUTTONDOWN:
					Control control = Control.FromHandle(m.HWnd);
					if (control != null)
						lastFocused = control;
					break;
			}
			return false;
		}
	}
}
