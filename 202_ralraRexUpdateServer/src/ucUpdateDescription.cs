/*
 * Shows an UpdateDescription as a top label for its Description and a read-only scrolling box for
 * its Changes. It keeps the object for later reads through UpdateDescription and IsEmpty.
 */
using System.Windows.Forms;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Описание найденного обновления: что будет установлено и список изменений.
    /// </summary>
    public class ucUpdateDescription : UserControl
    {
        private readonly Label lDescription;
        private readonly TextBox tbChanges;
        private UpdateDescription _description;

        public ucUpdateDescription()
        {
            tbChanges = new TextBox();
            tbChanges.Multiline = true;
            tbChanges.ReadOnly = true;
            tbChanges.ScrollBars = ScrollBars.Vertical;
            tbChanges.Dock = DockStyle.Fill;
            tbChanges.Name = "tbChanges";
            lDescription = new Label();
            lDescription.AutoSize = true;
            lDescription.Dock = DockStyle.Top;
            lDescription.Padding = new Padding(3);
            lDescription.Name = "lDescription";
            // The fill box is added before the top label, so docking places the label first and
            // the box takes the rest.
            Controls.Add(tbChanges);
            Controls.Add(lDescription);
            Name = "ucUpdateDescription";
        }

        /// <summary>
        /// Показывает описание; null (нет соединения с сервером) - пусто.
        /// </summary>
        public void Init(UpdateDescription description)
        {
            _description = description;
            lDescription.Text = description == null ? string.Empty : description.Description;
            tbChanges.Text = description == null ? string.Empty : description.Changes;
        }

        public UpdateDescription UpdateDescription
        {
            // Null until Init is called, and null again after Init(null).
            get { return _description; }
        }

        /// <summary>
        /// Устанавливать нечего: описания нет или обновлений не найдено.
        /// </summary>
        public bool IsEmpty
        {
            // True both for no description and for one that reports IsEmpty itself. The null test
            // comes first, so the property never dereferences null.
            get { return _description == null || _description.IsEmpty; }
        }
    }
}
