/*
 * Base class for parameters that point at one pricing adprice scale type through its global id.
 * Setting IdGlobal loads that scale type and reads the first pricing model id from the database.
 * It then builds a CachedPricing from the model id and the scale id. Id and DisplayText are read
 * from the loaded scale type, and the shown subclasses persist only IdGlobal in XML.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System;
    using System.Data.SqlClient;

    using Dapper;

    using Interfaces;
    using MetaData;
    using MetaData.Server;
    using Pricing.BusinessObjects;
    using Pricing.Compilation;
    using Controls;
    using Pricing.Server;

    internal abstract class AdpriceScaleBaseParameter : IReferenceEditor
    {
        /// <summary>
        /// The query uses top 1, so Dapper's QuerySingle gets at most one row. If the table is
        /// empty, QuerySingle throws.
        /// </summary>
        private const string queryTop1Model = "select top 1 ID_PRICING_PRICING_MODEL from PRICING_PRICING_MODEL";

        protected AdpriceScaleBaseParameter()
        {
        }

        /// <summary>
        /// The getter returns 0 until a scale type has been loaded, or when Get returned null for
        /// the current IdGlobal.
        /// </summary>
        public long Id
        {
            get
            {
                return _lazyScaleType != null ? _lazyScaleType.ID_PRICING_ADPRICE_SCALE_TYPE : 0;
            }

            set
            {
            }
        }

        private Guid _idGlobal;
        public Guid IdGlobal
        {
            get
            {
                return _idGlobal;
            }

            set
            {
                // The early return needs both an unchanged id and a loaded scale type. The first
                // assignment of Guid.Empty matches the default _idGlobal, but _lazyScaleType is
                // still null, so the load runs anyway.
                if (_idGlobal == value && _lazyScaleType != null)
                {
                    return;
                }

                _idGlobal = value;

                // The new id must be stored before this call, because ScaleFactory reads IdGlobal.
                _lazyScaleType = ScaleFactory();

                long modelId;
                using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
                {
                    connection.OpenConnection();
                    modelId = connection.QuerySingle<long>(queryTop1Model);
                }

                long? cachedScaleId = null;
                // A missing scale type, or one whose id is 0, gives CachedPricing a null scale id
                // instead of 0.
                if (_lazyScaleType != null && _lazyScaleType.ID_PRICING_ADPRICE_SCALE_TYPE != default(long))
                {
                    cachedScaleId = _lazyScaleType.ID_PRICING_ADPRICE_SCALE_TYPE;
                }

                CachedPricing = new CachedPricing(modelId, cachedScaleId);
            }
        }

        public string DisplayText
        {
            get
            {
                return _lazyScaleType != null ? _lazyScaleType.NAME : null;
            }
        }

        public CachedPricing CachedPricing
        {
            get;
            private set;
        }

        public bool HasParameters
        {
            get
            {
                return true;
            }
        }

        [IgnoreCopy]
        public ISupplierDataCheckParameterEditingControl Control
        {
            get
            {
                // A new editor control is built on every read, so callers should keep the instance
                // they get.
                return new ReferenceEditorControl();
            }
        }

        PRICING_ADPRICE_SCALE_TYPE _lazyScaleType;
        private PRICING_ADPRICE_SCALE_TYPE ScaleFactory()
        {
            var blocks = new PRICING_ADPRICE_SCALE_TYPE_BL();
            var type = blocks.Get(IdGlobal);

            return type;
        }
    }
}
