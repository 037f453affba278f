/*
 * Row of six buttons for an edit panel, where each click raises its own event. An EscapeClick
 * event is raised for the Escape key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.Controls
{
    /// <summary>
    /// Панель навигации по записям панели редактирования (ucEditControlBase): Пред., Далее,
    /// Сохранить, ОК, Отмена, Справка; Escape - отдельное событие EscapeClick.
    /// </summary>
    public class ucRecordsNavigation : UserControl, IRecordsNavigation
    {
        private Button buttonPrevious;
        private Button buttonNext;
        private Button buttonSave;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonHelp;

        public event EventHandler NextClick;
        public event EventHandler PreviousClick;
        public event EventHandler OKClick;
        public event EventHandler CancelClick;
        public event EventHandler HelpClick;
        public event EventHandler SaveClick;
        public event EventHandler EscapeClick;

        public ucRecordsNavigation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Скрыть кнопки Пред. и Далее (ввод новой записи).
        /// </summary>
        public void HideNavigation()
        {
            // Hidden buttons keep their slots, so the remaining buttons do not shift left.
            buttonPrevious.Visible = false;
            buttonNext.Visible = false;
        }

        /// <summary>
        /// Показать кнопки Пред. и Далее.
        /// </summary>
        public void ShowNavigation()
        {
            buttonPrevious.Visible = true;
            buttonNext.Visible = true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While focus is inside this control, Escape is caught here before the form's
            // CancelButton handling sees it. Returning true marks it handled, so Escape raises
            // EscapeClick and not CancelClick.
            if (keyData == Keys.Escape)
            {
                Raise(EscapeClick);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private Button AddButton(string name, string text, int index, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Slots are 80 pixels apart with 75-pixel buttons, so six buttons end at 475, inside
            // the 480-pixel width. The top-right anchor keeps them at the same distance from the
            // right edge when the control is resized.
            button.Location = new Point(index * 80, 0);
            button.Size = new Size(75, 23);
            button.TabIndex = index;
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Each lambda reads its event field at click time, so handlers subscribed after
        /// construction are still called.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            buttonPrevious = AddButton("buttonPrevious", "< Пред.", 0, (s, e) => Raise(PreviousClick));
            buttonNext = AddButton("buttonNext", "Далее >", 1, (s, e) => Raise(NextClick));
            buttonSave = AddButton("buttonSave", "Сохранить", 2, (s, e) => Raise(SaveClick));
            buttonOK = AddButton("buttonOK", "ОК", 3, (s, e) => Raise(OKClick));
            buttonCancel = AddButton("buttonCancel", "Отмена", 4, (s, e) => Raise(CancelClick));
            buttonHelp = AddButton("buttonHelp", "Справка", 5, (s, e) => Raise(HelpClick));
            Name = "ucRecordsNavigation";
            Size = new Size(480, 24);
            ResumeLayout(false);
        }
    }
}
