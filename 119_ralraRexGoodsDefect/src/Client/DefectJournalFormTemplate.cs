/*
 * Edits a defect-check document template: Object2Control fills the date, responsible user, note,
 * contractor and store lists and search settings from a DEFECT_JOURNAL_TEMPLATE, and
 * Control2Object writes them back. The search settings live in the XML string Defect_settings.
 * FromSettings parses it into the shared doc and keeps its SETTINGS element in node, while
 * ToSettings edits that same element and serializes doc back. Object2Control must therefore run
 * before Control2Object on the same form instance, otherwise node is still null.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using System.Xml;
using ralraRex.GoodsDefect.BusinessObjects;
using ralraRex.GoodsDefect.Server;

namespace ralraRex.GoodsDefect.Client
{
    /// <summary>
    /// Форма шаблона для проверки на брак
    /// </summary>
    public partial class DefectJournalFormTemplate : BaseForm, IBaseFormMethods
    {
        private List<long> contractorList; //перечень контрагентов
        private List<long> storeList; //перечень складов

        private XmlDocument doc = new XmlDocument();
        private XmlNode node;

        public DefectJournalFormTemplate()
        {
            InitializeComponent();
        }

        //из настроек
        private void FromSettings(DEFECT_JOURNAL_TEMPLATE _temp)
        {
            doc.LoadXml(_temp.Defect_settings);
            // The path is relative to the document node and starts with the root element's own
            // name, so for a root named ROOT it reads ROOT/DEFECT_SETTINGS/SETTINGS.
            node = doc.SelectSingleNode(doc.DocumentElement.Name + @"/DEFECT_SETTINGS/" + @"SETTINGS");
            // The check tests doc, not node, so the stored XML must contain the SETTINGS element
            // for the loop below to run.
            if (doc.HasChildNodes)
            {
                XmlNodeList nodeList = node.ChildNodes;
                foreach (XmlNode n in nodeList)
                {
                    if (n.Name == "LENGTH_DRUGTXT")
                    {
                        tbLengthDrug.Text = n.InnerText;
                    }
                    else if (n.Name == "LENGTH_SERIES")
                    {
                        tbLengthSeries.Text = n.InnerText;
                    }
                    else if (n.Name == "CHECKREMAINS")
                    {
                        // The text is assigned directly, so a stored value outside the Да/Нет
                        // items is still shown.
                        cbCheckRemains.Text = n.InnerText;
                    }
                }
            }
            
        }

        //в настройки
        private void ToSettings(DEFECT_JOURNAL_TEMPLATE _defectJournal)
        {
            // Only child elements already present in the loaded XML are updated; none are added,
            // so a setting missing from the template stays missing.
            XmlNodeList nodeList = node.ChildNodes;
            foreach (XmlNode n in nodeList)
            {
                if (n.Name == "LENGTH_DRUGTXT")
                {
                    n.InnerText = tbLengthDrug.Text == ""? "" : tbLengthDrug.Text;
                }
                else if (n.Name == "LENGTH_SERIES")
                {
                    n.InnerText = tbLengthSeries.Text == ""? "" : tbLengthSeries.Text;
                }
                else if (n.Name == "DATA_SERVICEABLE")
                {
                    // DATA_SERVICEABLE is always written as Нет, whatever was loaded.
                    n.InnerText = "Нет";
                }
                else if (n.Name == "CHECKREMAINS")
                {
                    n.InnerText = cbCheckRemains.Text;
                }
            }

            _defectJournal.Defect_settings = doc.InnerXml;

        }

        // перенос параметров из элементов формы в бизнес-объект
        public void Control2Object(IBusinessObject editObject)
        {
            DEFECT_JOURNAL_TEMPLATE defectJournal = (DEFECT_JOURNAL_TEMPLATE)editObject;
            ToSettings(defectJournal);
            defectJournal.Doc_date = dateCreate.Value;
            defectJournal.Note = rtbNote.Text;
            // Clearing before AddRange replaces the object's lists with the control's selection
            // instead of appending to them.
            defectJournal.ContractorList.Clear();
            defectJournal.ContractorList.AddRange(ucMultiSelect.ContractorList);
            defectJournal.StoreList.Clear();
            defectJournal.StoreList.AddRange(ucMultiSelect.StoreList);
        }

        // перенос параметров из бизнес-объекта в элементы формы
        public void Object2Control(IBusinessObject editObject)
        {
            DEFECT_JOURNAL_TEMPLATE defectJournal = (DEFECT_JOURNAL_TEMPLATE)editObject;
            FromSettings(defectJournal);
            dateCreate.Value = defectJournal.Doc_date;
            // The user name is only shown here; Control2Object does not read it back.
            txtBoxUser.Text = defectJournal.Name_user;
            rtbNote.Text = defectJournal.Note;
            ucMultiSelect.ContractorList.Clear();
            ucMultiSelect.ContractorList.AddRange(defectJournal.ContractorList);
            ucMultiSelect.StoreList.Clear();
            ucMultiSelect.StoreList.AddRange(defectJournal.StoreList);
        }

        // наименование формы
        public string DocumentType
        {
            get { return "Шаблон документов Проверка на брак"; }
        }

        // доступна форма для редактирования или нет
        public void SetControlsState(bool canModify)
        {
        }

        // проверка объекта перед сохранением
        public bool ValidateObject(IBusinessObject editObject)
        {
            // Every object passes validation, and SetControlsState ignores canModify.
            return true;
        }
    }
}
