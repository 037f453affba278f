/*
 * Lets the user map each of eight goods-defect fields to a column of the source data.
 * Object2Control fills the shared dataFields list and initialises each field selector with its
 * object field, that list and the mapper's current mapping. Control2Object rebuilds the mapping
 * from the selectors' choices.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.GoodsDefect.BaseClasses;
using ralraRex.GoodsDefect.BusinessObjects;

namespace ralraRex.GoodsDefect.Client
{
    /// <summary>
    /// Форма выбора параметров маппинга
    /// </summary>
    public partial class GoodsDefectBaseDataMapperForm : DataMapperForm, IDataMapperFormMethods
    {
        /// <summary>
        /// Source column names filled by LoadData and shared by all eight selectors as their list
        /// of choices.
        /// </summary>
        protected List<string> dataFields = new List<string>();

        #region Constructors (1) 

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="GoodsDefectBaseDataMapperForm"/>
        /// </summary>
        public GoodsDefectBaseDataMapperForm()
        {
            InitializeComponent();
        }

        #endregion Constructors 

        #region Methods (4) 

        // Public Methods (4) 

        /// <summary>
        /// Загрузка данных из объекта в элементы управления
        /// </summary>
        public virtual void Object2Control()
        {
            // Example: a SettingsFileName of "defect.xml" adds "(defect.xml)" to the caption,
            // while a null or empty name adds nothing after the text.
            Text = string.Format("Настройка сооствествия полей {0}", !string.IsNullOrEmpty(Mapper.SettingsFileName)
                                                                          ? 
                                                                                string.Format("({0})", Mapper.SettingsFileName) 
                                                                          : string.Empty);
            ((IGoodsDefectDataMapperFormMethods)this).LoadData(ref dataFields);


            // Each selector gets its fixed object field name, the column list and the current
            // mapping.
            fscGoods.Init("DRUGTXT", dataFields, Mapper.Mapping);
            fscProducer.Init("MNFNM", dataFields, Mapper.Mapping);
            fscCountry.Init("COUNTRYR", dataFields, Mapper.Mapping);
            fscSeries.Init("SERIESNR", dataFields, Mapper.Mapping);
            fscSpec.Init("SPECNM", dataFields, Mapper.Mapping);
            fscLetterNum.Init("LETTERNR", dataFields, Mapper.Mapping);
            fscLetterDate.Init("LETTERDATE", dataFields, Mapper.Mapping);
            fscLab.Init("LABNM", dataFields, Mapper.Mapping);
        }

        /// <summary>
        /// Валидация
        /// </summary>
        /// <returns></returns>
        public virtual bool ValidateObject()
        {
            // Always accepts, so no field has to be mapped before the form closes.
            return true;
        }

        /// <summary>
        /// Активация необходимых элементов управления
        /// </summary>
        public virtual void SetControlsState()
        {
        }

        /// <summary>
        /// Считывание данных из компонентов в объект в памяти
        /// </summary>
        public virtual void Control2Object()
        {
            // Clearing first leaves the mapping holding only these eight pairs, each keyed by a
            // selector's ObjectField, so entries from earlier settings do not survive.
            Mapper.Mapping.Clear();
            Mapper.Mapping.Add(fscGoods.ObjectField, fscGoods.DataField);
            Mapper.Mapping.Add(fscProducer.ObjectField, fscProducer.DataField);
            Mapper.Mapping.Add(fscCountry.ObjectField, fscCountry.DataField);
            Mapper.Mapping.Add(fscSeries.ObjectField, fscSeries.DataField);
            Mapper.Mapping.Add(fscSpec.ObjectField, fscSpec.DataField);
            Mapper.Mapping.Add(fscLetterNum.ObjectField, fscLetterNum.DataField);
            Mapper.Mapping.Add(fscLetterDate.ObjectField, fscLetterDate.DataField);
            Mapper.Mapping.Add(fscLab.ObjectField, fscLab.DataField);
        }

        #endregion Methods 
    }
}
