using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.CommonEx.Series.New.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.Series.New.Client
{
    /// <summary>
    /// Серия товара строки документа (или партии): открывает карточку серии, сохраняет её и
    /// ставит серию строке или партии.
    /// </summary>
    public class SeriesController : BaseObjectController
    {
        private readonly SERIES_BL bl;
        private readonly Guid idDocFilter;
        private readonly bool readOnly;
        private readonly long idGoods;
        private readonly SeriesEditMode mode;
        private DataRowItem currentItem;

        public SeriesController(Guid idDocFilter, bool readOnly, long idGoods)
            : this(new DataService_BL(), idDocFilter, readOnly, idGoods)
        {
        }

        public SeriesController(IDataService dataService, Guid idDocFilter, bool readOnly, long idGoods)
            : base(null)
        {
            bl = new SERIES_BL(dataService);
            this.idDocFilter = idDocFilter;
            this.readOnly = readOnly;
            this.idGoods = idGoods;
            mode = SeriesEditMode.Edit;
        }

        public SeriesController(Guid idDocFilter, SeriesEditMode mode)
            : this(new DataService_BL(), idDocFilter, false, 0)
        {
            this.mode = mode;
        }

        /// <summary>Документ, из которого открыта серия.</summary>
        public Guid IdDocFilter
        {
            get { return idDocFilter; }
        }

        public SeriesEditMode Mode
        {
            get { return mode; }
        }

        public override BaseForm EditForm
        {
            get { return new SeriesForm(); }
        }

        public override bool CanNavigate
        {
            get { return false; }
        }

        public override bool Lockable
        {
            get { return false; }
        }

        public override string LockResourceCode
        {
            get { return "SERIES"; }
        }

        public override bool CanModifyObject(IBusinessObject editObject)
        {
            return !readOnly;
        }

        /// <summary>Серия строки item; строка без серии - новая серия товара.</summary>
        public override IBusinessObject Load(DataRowItem dataRowItem, EEditMode editMode)
        {
            currentItem = dataRowItem;
            SERIES series = dataRowItem != null && dataRowItem.Id > 0 ? bl.Load(dataRowItem.Id) : null;
            return series ?? NewSeries(idGoods);
        }

        /// <summary>Сохраняет серию; строка, из которой она открыта, получает её ключи.</summary>
        public override void Save(IBusinessObject item)
        {
            Save((SERIES)item);
            if (currentItem != null)
            {
                SERIES series = (SERIES)item;
                currentItem.Id = series.ID_SERIES;
                currentItem.Guid = series.ID_SERIES_GLOBAL;
                currentItem.Text = series.SERIES_NUMBER;
            }
        }

        /// <summary>Сохраняет серию с её сертификатами; серия получает свой ID_SERIES.</summary>
        public void Save(SERIES series)
        {
            bl.Save(series, false, Guid.Empty);
        }

        /// <summary>
        /// Открывает серию строки документа; после OK серия сохранена и перенесена в строку.
        /// </summary>
        public DialogResult EditDialog(ISeriesItem item)
        {
            SERIES series = item.IdSeries > 0 ? bl.Load(item.IdSeries) : null;
            if (series == null)
            {
                series = NewSeries(item.IdGoods);
                series.SERIES_NUMBER = item.SeriesNumber;
                series.BEST_BEFORE = item.BestBefore;
                series.DATE_PRODUCTION = item.DateProduction;
            }
            currentItem = null;
            DataRowItem row;
            DialogResult result = ObjectEditDialog(series, readOnly ? EEditMode.View : EEditMode.Edit, out row);
            if (result == DialogResult.OK)
                series.Assign(item);
            return result;
        }

        /// <summary>Ставит серию строки item партии или строке накладной с глобальным кодом idGlobal.</summary>
        public void Assign(Guid idGlobal, DataRowItem item)
        {
            bl.Assign(idGlobal, item.Id);
        }

        /// <summary>
        /// Серия idSeries для товара idGoods: своя серия товара - она же; серия другого товара -
        /// серия товара idGoods с тем же номером и сроком годности, а нет такой - сохранённая копия.
        /// null, если серии idSeries нет.
        /// </summary>
        public SERIES Copy(long idSeries, long idGoods)
        {
            SERIES source = idSeries > 0 ? bl.Load(idSeries) : null;
            if (source == null || source.ID_GOODS == idGoods)
                return source;
            bool found;
            List<SERIES> same = bl.GetSeriesLoadBySeriesNumber(source.SERIES_NUMBER, idGoods, source.BEST_BEFORE, out found);
            if (found)
                return same[0];
            SERIES copy = NewSeries(idGoods);
            copy.SERIES_NUMBER = source.SERIES_NUMBER;
            copy.BEST_BEFORE = source.BEST_BEFORE;
            copy.DATE_PRODUCTION = source.DATE_PRODUCTION;
            foreach (CERTIFICATE certificate in source.Certificates)
            {
                copy.Certificates.Add(new CERTIFICATE
                {
                    CERT_NUMBER = certificate.CERT_NUMBER,
                    CERT_DATE = certificate.CERT_DATE,
                    CERT_END_DATE = certificate.CERT_END_DATE,
                    ISSUED_BY = certificate.ISSUED_BY,
                    CERT_OWN = certificate.CERT_OWN
                });
            }
            Save(copy);
            return copy;
        }

        /// <summary>Переносит серию в строку документа; без серии строка остаётся без серии.</summary>
        public void SyncSeries(ISeriesItem item, SERIES series)
        {
            if (series != null)
            {
                series.Assign(item);
                return;
            }
            item.IdSeries = 0;
            item.IdSeriesGlobal = Guid.Empty;
            item.SeriesNumber = null;
            item.BestBefore = DateTime.MinValue;
            item.DateProduction = DateTime.MinValue;
        }

        private static SERIES NewSeries(long idGoods)
        {
            return new SERIES { ID_GOODS = idGoods, ID_SERIES_GLOBAL = Guid.NewGuid() };
        }
    }
}
