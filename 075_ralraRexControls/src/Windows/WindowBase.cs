using System.Windows.Forms;
using System.ComponentModel;

namespace ralraRex.Controls.Windows
{
	/// <summary>
	/// Summary description for WindowBase.
	/// </summary>
	public class WindowBase : System.Windows.Forms.Form
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set in the constructor; nothing shown here reads or clears it.
		/// </summary>
		protected bool firstActivation;
		private string tag2;


		[Description("Дополнительное поле для разработчика")]
		[DefaultValue(null)]
		[Browsable(true)]
		[Category("Misc")]
		public string Tag2
		{
			get {return this.tag2;}
			set {this.tag2 = value;}
		}

		/// <summary>
		/// this() runs first, so the form is fully built before it joins the container, and
		/// disposing the container then disposes this form.
		/// </summary>
		public WindowBase(System.ComponentModel.IContainer container): this()
		{
			container.Add(this);
		}

		public WindowBase()
		{
			
			InitializeComponent();
			this.firstActivation = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}



		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// WindowBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 301);
			this.KeyPreview = true;
			this.Name = "WindowBase";
			this.ResumeLayout(false);

		}
		#endregion

		public virtual void SetProperties()
		{
			
		}

		public virtual void SaveProperties()
		{
			
		}

		public virtual void ReadProperties()
		{
			
		}

		public virtual void SetSettings(object obj)
		{
			
		}

		/// <summary>
		/// KeyPreview is on, so these keys reach the form even when a child control has focus.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
			{
				this.DoEscapeActions();
			}
			// Enter alone does nothing here; Ctrl must be held.
			if(e.KeyCode == Keys.Return && e.Control)
			{
				this.DoEnterActions();
			}
			// Runs after the virtual actions, so KeyDown subscribers see the key only once they
			// have finished.
			base.OnKeyDown (e);
		}

		public virtual void DoEscapeActions()
		{}

		public virtual void DoEnterActions()
		{}
	}
}
