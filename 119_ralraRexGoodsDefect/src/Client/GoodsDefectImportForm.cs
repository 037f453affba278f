/*
 * Drives the import of rejected-drug lists from saved source records, each naming a loader class,
 * a data file or connection, and a field-settings file. Init registers the loaders and fills the
 * source list, and the selected source is mirrored in the edit controls. SaveSource writes edits
 * back before any load or settings edit. PrepareLoader then configures the loader from the source.
 * Loaded items wait in items until bSave sends them all as one XML packet and empties the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.GoodsDefect.BaseClasses;
using ralraRex.GoodsDefect.Server;

namespace ralraRex.GoodsDefect.Client
{
    using ralraRex.GoodsDefect.BusinessObjects;

    /// <summary>
    /// Загрузка забракованных препаратов: источник (GOODS_DEFECT_SOURCES_BL — имя, загрузчик, файл
    /// и файл настроек полей), настройка соответствия полей загрузчика, чтение списка и запись
    /// его пакетом (GoodsDefect_BL.SavePacket).
    /// </summary>
    public class GoodsDefectImportForm : Form
    {
        private readonly GOODS_DEFECT_SOURCES_BL sourcesBL = new GOODS_DEFECT_SOURCES_BL();
        private readonly List<ObjectLoader> loaders = new List<ObjectLoader>();
        private GOODS_DEFECT_SOURCES source;
        /// <summary>
        /// Replaced as a whole by each load and emptied after a save; bSave is enabled only while
        /// it holds items.
        /// </summary>
        private ArrayList items = new ArrayList();
        /// <summary>
        /// True while the source combo is refilled, so its SelectedIndexChanged handler ignores the
        /// intermediate states.
        /// </summary>
        private bool filling;

        private ComboBox cbSource;
        private Button bAddSource;
        private Button bDeleteSource;
        private TextBox tbName;
        private ComboBox cbLoader;
        private ucSelectFile selectFile;
        private Button bSettings;
        private Button bLoad;
        private ListView lvItems;
        private Button bSave;
        private Button bClose;

        public GoodsDefectImportForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Загруженные и ещё не записанные препараты.
        /// </summary>
        public ArrayList Items
        {
            get { return items; }
        }

        /// <summary>
        /// Loaders must be registered before FillSources, because showing a source looks its loader
        /// up in this list. The same instances go into the combo, so cbLoader.SelectedItem can be
        /// set to them.
        /// </summary>
        public void Init()
        {
            loaders.Clear();
            loaders.Add(new GoodsDefectDBaseIIIMapperLoader());
            loaders.Add(new GoodsDefectVisualFoxProMapperLoader());
            loaders.Add(new GoodsDefectMSSQLMapperLoader());
            loaders.Add(new GoodsDefectLabkubanLoader());
            loaders.Add(new GoodsDefectRegmedLoader());
            cbLoader.Items.Clear();
            foreach (ObjectLoader loader in loaders)
                cbLoader.Items.Add(loader);

            FillSources(null);
        }

        private void FillSources(GOODS_DEFECT_SOURCES select)
        {
            filling = true;
            cbSource.Items.Clear();
            foreach (GOODS_DEFECT_SOURCES s in sourcesBL.GetSourceList())
                cbSource.Items.Add(new SourceItem(s));
            filling = false;

            int index = -1;
            // The last source equal to select wins. With no match or no select the first source is
            // taken, and an empty list gives -1.
            for (int i = 0; i < cbSource.Items.Count; i++)
                if (select != null && ((SourceItem)cbSource.Items[i]).Source.Equals(select))
                    index = i;
            if (index < 0 && cbSource.Items.Count > 0)
                index = 0;
            // Setting the index fires SelectedIndexChanged, which shows the source. After Clear
            // the index is already -1, so setting -1 fires nothing and the empty case calls
            // ShowSource(null) itself.
            cbSource.SelectedIndex = index;
            if (index < 0)
                ShowSource(null);
        }

        private void ShowSource(GOODS_DEFECT_SOURCES s)
        {
            source = s;
            tbName.Text = s == null ? string.Empty : s.NAME;
            selectFile.Text = s == null ? string.Empty : s.FILE_NAME;
            // A LOADER_TYPE that no registered loader matches leaves no loader selected, which
            // disables bSettings and bLoad.
            cbLoader.SelectedItem = s == null ? null : FindLoader(s.LOADER_TYPE);
            SetControlsState();
        }

        /// <summary>
        /// Загрузчик источника по имени его типа (LOADER_TYPE); null, если такого нет.
        /// </summary>
        public ObjectLoader FindLoader(string loaderType)
        {
            foreach (ObjectLoader loader in loaders)
                if (loader.GetType().FullName == loaderType)
                    return loader;
            return null;
        }

        private void SetControlsState()
        {
            bool hasSource = source != null;
            // Without a source, every edit control and bDeleteSource are disabled. bSave depends
            // only on loaded items, not on the source.
            tbName.Enabled = cbLoader.Enabled = selectFile.Enabled = bDeleteSource.Enabled = hasSource;
            ObjectLoader loader = cbLoader.SelectedItem as ObjectLoader;
            bSettings.Enabled = hasSource && loader != null && loader.Mapper != null;
            bLoad.Enabled = hasSource && loader != null;
            bSave.Enabled = items.Count > 0;
        }

        /// <summary>
        /// Переносит введённое в источник и сохраняет его в списке источников.
        /// </summary>
        private void SaveSource()
        {
            if (source == null)
                return;
            source.NAME = tbName.Text;
            source.FILE_NAME = selectFile.Text;
            ObjectLoader loader = cbLoader.SelectedItem as ObjectLoader;
            // With no loader chosen, LOADER_TYPE is stored as null. SETTING_FILE is not touched
            // here; only bSettings_Click sets it.
            source.LOADER_TYPE = loader == null ? null : loader.GetType().FullName;
            sourcesBL.SaveSource(source);
        }

        /// <summary>
        /// Готовит загрузчик источника (файл настроек полей, подключение) и возвращает адрес
        /// данных для ObjectLoader.GetList.
        /// </summary>
        public string PrepareLoader(ObjectLoader loader, GOODS_DEFECT_SOURCES s)
        {
            // The mapper is loaded from the source's settings file, or from an empty name when
            // there is none, before any mapper value is read below.
            if (loader.Mapper != null)
                loader.Mapper.Load(s.SETTING_FILE ?? string.Empty);

            GoodsDefectMSSQLMapperLoader sqlLoader = loader as GoodsDefectMSSQLMapperLoader;
            if (sqlLoader != null)
            {
                // Для MS SQL источником служит строка подключения, данные — текст запроса.
                sqlLoader.ConnectionString = s.FILE_NAME;
                // For MS SQL, FILE_NAME holds the connection string and the query comes from the
                // mapper loaded just above. For example, connection Server=s;Database=d and query
                // SELECT * FROM T give Server=s;Database=d;Query=SELECT * FROM T.
                return string.Format("{0};Query={1}", s.FILE_NAME, ((GoodsDefectMSSQLDataMapper)loader.Mapper).QUERY_TEXT);
            }
            GoodsDefectLabkubanLoader xlsLoader = loader as GoodsDefectLabkubanLoader;
            // The Labkuban loader also gets the file name as its connection string, and the same
            // file name is returned.
            if (xlsLoader != null)
                xlsLoader.ConnectionString = s.FILE_NAME;
            return s.FILE_NAME;
        }

        /// <summary>
        /// Пакет для USP_GOODS_DEFECT_SAVE: корень XML, по узлу ITEM на препарат.
        /// </summary>
        public static string BuildPacket(IEnumerable list)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            // Every element must be a GoodsDefect, since the foreach casts each one; an empty list
            // gives a root with no ITEM nodes.
            foreach (GoodsDefect item in list)
                item.ToXml(Utils.AddNode(root, "ITEM"));
            return doc.InnerXml;
        }

        private void ShowItems()
        {
            lvItems.BeginUpdate();
            lvItems.Items.Clear();
            foreach (GoodsDefect gd in items)
            {
                ListViewItem lvi = new ListViewItem(gd.Goods);
                lvi.SubItems.Add(gd.Producer);
                lvi.SubItems.Add(gd.Country);
                lvi.SubItems.Add(gd.SeriesNumber);
                lvi.SubItems.Add(gd.DocNumber);
                // DateTime.MinValue is shown as an empty cell.
                lvi.SubItems.Add(gd.DocDate == DateTime.MinValue ? string.Empty : gd.DocDate.ToShortDateString());
                lvi.SubItems.Add(gd.LabName);
                lvi.Tag = gd;
                lvItems.Items.Add(lvi);
            }
            lvItems.EndUpdate();
            // Called last so that bSave follows the new item count.
            SetControlsState();
        }

        private void cbSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (filling)
                return;
            SourceItem item = cbSource.SelectedItem as SourceItem;
            ShowSource(item == null ? null : item.Source);
        }

        private void bAddSource_Click(object sender, EventArgs e)
        {
            // Неизвестный идентификатор даёт новый источник ("Новый источник").
            GOODS_DEFECT_SOURCES s = sourcesBL.LoadSource(Guid.NewGuid());
            // Saved at once so that it appears in GetSourceList and FillSources can select it
            // through Equals.
            sourcesBL.SaveSource(s);
            FillSources(s);
        }

        private void bDeleteSource_Click(object sender, EventArgs e)
        {
            if (source == null)
                return;
            if (MessageBox.Show(string.Format("Удалить источник \"{0}\"?", source.NAME), "Внимание",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // After deletion the first remaining source is selected, or none if the list is empty.
            sourcesBL.DeleteSource(source);
            FillSources(null);
        }

        private void cbLoader_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        private void bSettings_Click(object sender, EventArgs e)
        {
            ObjectLoader loader = cbLoader.SelectedItem as ObjectLoader;
            if (source == null || loader == null || loader.Mapper == null)
                return;
            // Current edits are saved first, so PrepareLoader uses the chosen loader and the
            // source's settings file; the mapper then edits settings that are already loaded.
            SaveSource();
            PrepareLoader(loader, source);
            loader.Mapper.EditSettings();
            // The source is updated and saved again only when the mapper has a settings file name
            // after editing.
            if (!string.IsNullOrEmpty(loader.Mapper.SettingsFileName))
            {
                source.SETTING_FILE = loader.Mapper.SettingsFileName;
                sourcesBL.SaveSource(source);
            }
        }

        private void bLoad_Click(object sender, EventArgs e)
        {
            ObjectLoader loader = cbLoader.SelectedItem as ObjectLoader;
            if (source == null || loader == null)
                return;
            SaveSource();
            Cursor = Cursors.WaitCursor;
            try
            {
                // Any exception from preparing or reading leaves an empty list and shows an error.
                // The previous unsaved items are discarded in both cases.
                items = loader.GetList(PrepareLoader(loader, source));
            }
            catch (Exception ex)
            {
                items = new ArrayList();
                MessageBox.Show("Ошибка загрузки данных: " + ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            ShowItems();
        }

        private void bSave_Click(object sender, EventArgs e)
        {
            if (items.Count == 0)
                return;
            // The whole list goes in one call. If the call throws, the items stay loaded, because
            // clearing happens afterwards.
            new GoodsDefect_BL().SavePacket(BuildPacket(items));
            MessageBox.Show(string.Format("Записано препаратов: {0}", items.Count), "Загрузка забракованных препаратов",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            items = new ArrayList();
            ShowItems();
        }

        private void InitializeComponent()
        {
            cbSource = new ComboBox();
            bAddSource = new Button();
            bDeleteSource = new Button();
            tbName = new TextBox();
            cbLoader = new ComboBox();
            selectFile = new ucSelectFile();
            bSettings = new Button();
            bLoad = new Button();
            lvItems = new ListView();
            bSave = new Button();
            bClose = new Button();
            SuspendLayout();

            AddLabel("Источник:", 15);
            cbSource.DropDownStyle = ComboBoxStyle.DropDownList;
            cbSource.Location = new Point(110, 12);
            cbSource.Size = new Size(420, 21);
            cbSource.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbSource.SelectedIndexChanged += cbSource_SelectedIndexChanged;
            bAddSource.Text = "Добавить";
            bAddSource.Location = new Point(536, 11);
            bAddSource.Size = new Size(80, 23);
            bAddSource.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bAddSource.Click += bAddSource_Click;
            bDeleteSource.Text = "Удалить";
            bDeleteSource.Location = new Point(622, 11);
            bDeleteSource.Size = new Size(80, 23);
            bDeleteSource.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bDeleteSource.Click += bDeleteSource_Click;

            AddLabel("Наименование:", 42);
            tbName.Location = new Point(110, 39);
            tbName.Size = new Size(592, 20);
            tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            AddLabel("Загрузчик:", 69);
            cbLoader.DropDownStyle = ComboBoxStyle.DropDownList;
            cbLoader.Location = new Point(110, 66);
            cbLoader.Size = new Size(420, 21);
            cbLoader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbLoader.SelectedIndexChanged += cbLoader_SelectedIndexChanged;
            bSettings.Text = "Поля...";
            bSettings.Location = new Point(536, 65);
            bSettings.Size = new Size(166, 23);
            bSettings.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bSettings.Click += bSettings_Click;

            AddLabel("Файл:", 96);
            selectFile.FileMask = "Все файлы|*.*";
            selectFile.Location = new Point(110, 93);
            selectFile.Size = new Size(420, 20);
            selectFile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            bLoad.Text = "Загрузить";
            bLoad.Location = new Point(536, 92);
            bLoad.Size = new Size(166, 23);
            bLoad.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bLoad.Click += bLoad_Click;

            lvItems.View = View.Details;
            lvItems.FullRowSelect = true;
            lvItems.GridLines = true;
            lvItems.Location = new Point(12, 122);
            lvItems.Size = new Size(690, 300);
            lvItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lvItems.Columns.Add("Наименование", 200);
            lvItems.Columns.Add("Производитель", 120);
            lvItems.Columns.Add("Страна", 80);
            lvItems.Columns.Add("Серия", 70);
            lvItems.Columns.Add("Документ", 70);
            lvItems.Columns.Add("Дата", 70);
            lvItems.Columns.Add("Лаборатория", 100);

            bSave.Text = "Записать";
            bSave.Location = new Point(536, 430);
            bSave.Size = new Size(80, 23);
            bSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bSave.Click += bSave_Click;
            bClose.Text = "Закрыть";
            bClose.DialogResult = DialogResult.Cancel;
            bClose.Location = new Point(622, 430);
            bClose.Size = new Size(80, 23);
            bClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            Controls.AddRange(new Control[] { cbSource, bAddSource, bDeleteSource, tbName, cbLoader, bSettings, selectFile, bLoad, lvItems, bSave, bClose });
            CancelButton = bClose;
            ClientSize = new Size(714, 465);
            MinimumSize = new Size(600, 400);
            Name = "GoodsDefectImportForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Загрузка забракованных препаратов";
            ResumeLayout(false);
            PerformLayout();
        }

        private void AddLabel(string text, int top)
        {
            // Labels sit at x 12, three pixels below the top of the control beside them at x 110.
            Controls.Add(new Label { Text = text, AutoSize = true, Location = new Point(12, top) });
        }

        /// <summary>
        /// Источник в списке выбора: показывается по имени.
        /// </summary>
        private class SourceItem
        {
            public readonly GOODS_DEFECT_SOURCES Source;

            public SourceItem(GOODS_DEFECT_SOURCES source)
            {
                Source = source;
            }

            public override string ToString()
            {
                return Source.NAME;
            }
        }
    }
}
