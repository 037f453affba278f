/*
 * Button that reports whether its latest click came from the keyboard: mouse-up clears the flag
 * before base handling, and each click sets it back afterwards.
 */
using System;
using System.Windows.Forms;


namespace ralraRex.Invoice.Client
{
	public class SeriesEditButton : Button
	{
		private bool clickedByKey = true;

		public bool ClickedByKey
		{
			get => clickedByKey;
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			clickedByKey = true;
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			clickedByKey = false;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Cleared before base.OnMouseUp so any Click raised during it reads false.
			clickedByKey = false;

			base.OnMouseUp(e);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			clickedByKey = true;
		}
	}
}
