using System;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    /// <summary>
    /// Синонимы ключевых слов поиска товаров (таблица keywords_synonims через KeywordsLoader): слева
    /// слова, справа синонимы выбранного слова по одному в строке. "Сохранить" записывает синонимы
    /// слова, "Удалить" убирает слово.
    /// </summary>
    public class KeywordsSynonimsForm : Form
    {
        private readonly KeywordsLoader loader = new KeywordsLoader();
        private readonly ListBox lbWords;
        private readonly TextBox txtWord;
        private readonly TextBox txtSynonims;

        public KeywordsSynonimsForm()
        {
            Text = "Синонимы ключевых слов";
            Width = 560;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;

            lbWords = new ListBox();
            lbWords.Dock = DockStyle.Left;
            lbWords.Width = 200;
            lbWords.SelectedIndexChanged += lbWords_SelectedIndexChanged;

            var right = new Panel();
            right.Dock = DockStyle.Fill;
            txtWord = new TextBox();
            txtWord.Dock = DockStyle.Top;
            txtSynonims = new TextBox();
            txtSynonims.Dock = DockStyle.Fill;
            txtSynonims.Multiline = true;
            txtSynonims.ScrollBars = ScrollBars.Vertical;
            right.Controls.Add(txtSynonims);
            right.Controls.Add(txtWord);

            var buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 34;
            var bClose = new Button();
            bClose.Text = "Закрыть";
            bClose.DialogResult = DialogResult.Cancel;
            var bDelete = new Button();
            bDelete.Text = "Удалить";
            bDelete.Click += bDelete_Click;
            var bSave = new Button();
            bSave.Text = "Сохранить";
            bSave.Click += bSave_Click;
            buttons.Controls.Add(bClose);
            buttons.Controls.Add(bDelete);
            buttons.Controls.Add(bSave);
            CancelButton = bClose;

            Controls.Add(right);
            Controls.Add(lbWords);
            Controls.Add(buttons);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadWords(null);
        }

        private void LoadWords(string select)
        {
            lbWords.Items.Clear();
            foreach (var word in loader.LoadAllSynonims().Distinct().OrderBy(w => w))
                lbWords.Items.Add(word);
            if (select != null)
                lbWords.SelectedItem = select;
        }

        private void lbWords_SelectedIndexChanged(object sender, EventArgs e)
        {
            var word = lbWords.SelectedItem as string;
            txtWord.Text = word ?? string.Empty;
            txtSynonims.Lines = word == null
                ? new string[0]
                : loader.LoadSynonims(loader.GetSynonimKey(word)).Where(s => s != word).ToArray();
        }

        private void bSave_Click(object sender, EventArgs e)
        {
            var word = txtWord.Text.Trim();
            if (word.Length == 0)
                return;
            var synonims = txtSynonims.Lines.Select(s => s.Trim()).Where(s => s.Length > 0 && s != word).Distinct().ToArray();
            loader.SaveSynonims(word, synonims);
            LoadWords(word);
        }

        private void bDelete_Click(object sender, EventArgs e)
        {
            var word = lbWords.SelectedItem as string;
            if (word == null)
                return;
            loader.RemoveSynonim(word);
            LoadWords(null);
        }
    }
}
