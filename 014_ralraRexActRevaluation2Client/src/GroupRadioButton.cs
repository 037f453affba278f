using System.Windows.Forms;

namespace ralraRex.ActRevaluation2.Client
{

	/// <summary>
	/// Переключатель, задающий свойство Checked для других элементов в форме.
	/// </summary>
	public class GroupRadioButton : RadioButton
	{
		/// <summary>
		/// Группа переключателей
		/// </summary>
		public int Group { get; set; }

		/// <summary>
		/// On checked changed
		/// </summary>
		/// <param name="e"></param>
		protected override void OnCheckedChanged(System.EventArgs e)
		{
			Form form = FindForm();
			// This runs only when the button becomes checked and is on a form. Unchecking a button
			// never cascades, and a button not yet on a form cannot clear the others.
			if (form != null && Checked)
			{
				UncheckByGroup(form);
			}

			base.OnCheckedChanged(e);
		}

		/// <summary>
		/// Uncheck by group
		/// </summary>
		/// <param name="container"></param>
		private void UncheckByGroup(Control container)
		{
			// The search covers the whole form rather than just the parent, so buttons in
			// different containers with the same Group still exclude each other.
			foreach (Control c in container.Controls)
			{
				if (c is GroupRadioButton)
				{
					var ctrl = (GroupRadioButton)c;
					if (!ReferenceEquals(ctrl, this))
					{
						if (ctrl.Group == Group && ctrl.Checked)
						{
							// Setting Checked to false raises OnCheckedChanged on that button, but
							// Checked is then false, so the recursion stops there.
							ctrl.Checked = false;
						}
					}
				}
				// Nested containers are searched too, including the children of GroupRadioButton
				// controls.
				if (c.HasChildren)
				{
					UncheckByGroup(c);
				}
			}
		}

	}
}
