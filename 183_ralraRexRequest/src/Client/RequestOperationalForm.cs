/*
 * Shows an operational request for viewing, with only its comment editable. Object2Control fills
 * the read-only header text and binds the grid to items loaded through the owning controller.
 * Control2Object copies back the comment alone, and SetControlsState toggles only the comment box.
 */
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Request.BusinessObjects;

namespace ralraRex.Request.Client
{
    /// <summary>
    /// Форма операционной заявки: номер, контракт, программа, контрагент, состояние и дата
    /// создания только для просмотра, строки заявки (запрошено, выполнено, в резерве) и
    /// редактируемый комментарий.
    /// </summary>
    public class RequestOperationalForm : BaseForm, IBaseFormMethods
    {
        private readonly TextBox tbHeader = new TextBox();
        private readonly DataGridView grid = new DataGridView();
        private readonly Label lComment = new Label();
        private readonly TextBox tbComment = new TextBox();

        public RequestOperationalForm()
        {
            tbHeader.Multiline = true;
            tbHeader.ReadOnly = true;
            tbHeader.Dock = DockStyle.Top;
            tbHeader.Height = 80;

            lComment.Text = "Комментарий:";
            lComment.Dock = DockStyle.Bottom;
            lComment.Height = 16;
            tbComment.Multiline = true;
            tbComment.Dock = DockStyle.Bottom;
            tbComment.Height = 48;

            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AutoGenerateColumns = true;

            // The Fill grid is added first, so the Top header and Bottom comment controls added
            // after it take their edges and the grid gets the remaining space. pBottom is sent to
            // the back so it docks outermost, below the comment box.
            Controls.Add(grid);
            Controls.Add(tbHeader);
            Controls.Add(lComment);
            Controls.Add(tbComment);
            pBottom.SendToBack();
            ClientSize = new Size(700, 450);
        }

        public string DocumentType
        {
            get { return "Операционная заявка"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            REQUEST_OPERATIONAL ro = (REQUEST_OPERATIONAL)editObject;
            // The header has five lines, and the creation date is shown without its time in
            // dd.MM.yyyy form.
            tbHeader.Text = string.Format("Номер: {0}\r\nКонтракт: {1}\r\nПрограмма: {2}\r\nКонтрагент: {3}\r\nСостояние: {4}   Создана: {5:dd.MM.yyyy}",
                ro.NUMBER, ro.CONTRACTS_NAME, ro.PROGRAM_NAME, ro.CONTRACTOR_NAME, ro.STATE, ro.DATE_CREATED);
            tbComment.Text = ro.COMMENT;
            RequestOperationalObjectController controller = _controller as RequestOperationalObjectController;
            // If the form was opened by another kind of controller, the grid is left empty instead
            // of failing.
            grid.DataSource = controller == null ? null : controller.LoadItems(ro.ID_REQUEST_OPERATIONAL_GLOBAL);
        }

        public void Control2Object(IBusinessObject editObject)
        {
            ((REQUEST_OPERATIONAL)editObject).COMMENT = tbComment.Text;
        }

        public void SetControlsState(bool canModify)
        {
            // The comment box is the only input, so it is the only control whose state changes.
            tbComment.ReadOnly = !canModify;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // There is nothing to check, because the comment is the only input and any text is
            // accepted.
            return true;
        }
    }
}
