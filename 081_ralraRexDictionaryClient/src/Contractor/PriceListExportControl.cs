/*
 * Settings editor for price-list export. Initialize loads the choices (each ExportFormat value,
 * the rows of dbo.ACCESS_POINT and all price lists from PListDataManager) and then shows a given
 * PriceListExportSettings. GetSettings reads the current selection back into a new settings
 * object. In both directions, check boxes are matched to price lists through the same _priceLists
 * instances, so Initialize must run before GetSettings.
 */
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.PList.Data.Exporters;
using ralraRex.PList.Data.Managers;
using ralraRex.PList.Data.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Dapper;

namespace ralraRex.Dictionary.Client.Contractor
{
    public partial class PriceListExportControl : UserControl
    {
        private List<AccessPoint> _accessPoints;
        /// <summary>
        /// These are the same objects that were added to lbLists, so IndexOf finds them by
        /// reference.
        /// </summary>
        private List<P_LIST> _priceLists;

        /// <summary>
        /// Set only after ApplySettings succeeds. A null settings argument leaves it false, even
        /// though the lists are already filled.
        /// </summary>
        public bool IsInitialized { get; private set; }

        public PriceListExportControl()
        {
            InitializeComponent();
        }

        public void Initialize(PriceListExportSettings settings)
        {
            foreach (var format in Enum.GetValues(typeof(ExportFormat)).Cast<ExportFormat>())
            {
                cmbFormat.Items.Add(format);
            }

            _accessPoints = GetAccessPoints();
            cmbAccessPoint.Items.AddRange(_accessPoints.ToArray());

            var dataMapper = new PListDataManager(ConnectionStringProvider.Current);
            _priceLists = dataMapper.GetAllList();
            lbLists.DisplayMember = nameof(P_LIST.NAME);
            lbLists.ValueMember = nameof(P_LIST.ID_P_LIST);
            foreach (var priceList in _priceLists)
            {
                lbLists.Items.Add(priceList);
            }

            ApplySettings(settings);

            IsInitialized = true;
        }

        private void ApplySettings(PriceListExportSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            cmbFormat.SelectedItem = settings.Format;
            if (!String.IsNullOrEmpty(settings.AccessPoint))
            {
                // If no code matches, the selection becomes null and is cleared. SingleOrDefault
                // throws if two rows share the code.
                cmbAccessPoint.SelectedItem = _accessPoints.SingleOrDefault(p => p.MNEMOCODE == settings.AccessPoint);
            }

            lbLists.BeginUpdate();
            try
            {
                foreach (var p in _priceLists)
                {
                    var index = lbLists.Items.IndexOf(p);
                    // Each list is checked or unchecked according to whether its id is in
                    // settings.Ids. Ids that match no loaded list are ignored.
                    lbLists.SetItemChecked(index, settings.Ids.Contains(p.ID_P_LIST));
                }
            }
            finally
            {
                lbLists.EndUpdate();
            }
        }

        public PriceListExportSettings GetSettings()
        {

            // With no access point chosen, the code is an empty string. A format must be selected,
            // because casting a null SelectedItem to ExportFormat throws.
            var settings = new PriceListExportSettings(
                    cmbAccessPoint.SelectedIndex >= 0 ? ((AccessPoint) cmbAccessPoint.SelectedItem).MNEMOCODE : string.Empty,
                    (ExportFormat) cmbFormat.SelectedItem,
                    Enumerable.Empty<Guid>()
                );

            lbLists.BeginUpdate();
            try
            {
                // Ids starts empty and receives the id of each checked list, in _priceLists order.
                foreach (var p in _priceLists)
                {
                    var index = lbLists.Items.IndexOf(p);
                    if (lbLists.GetItemChecked(index))
                    {
                        settings.Ids.Add(p.ID_P_LIST);
                    }
                }
            }
            finally
            {
                lbLists.EndUpdate();
            }

            return settings;
        }

        private List<AccessPoint> GetAccessPoints()
        {
            const string SQL =
@"select MNEMOCODE, DESCRIPTION, ACTIVE_PROTOCOL from dbo.ACCESS_POINT ORDER BY MNEMOCODE";

            // Dapper maps the columns to AccessPoint properties by name. The connection is closed
            // when the using block ends.
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                connection.OpenConnection();
                return connection.Query<AccessPoint>(sql: SQL, buffered: true).ToList();
            }
        }


        private class AccessPoint
        {
            public string MNEMOCODE { get; set; }
            public string DESCRIPTION { get; set; }
            public string ACTIVE_PROTOCOL { get; set; }

            /// <summary>
            /// This is the combo box display text. For example, code A1, protocol FTP and
            /// description Main give "A1 - ftp, Main". A blank description gives "A1 - ftp".
            /// </summary>
            public string Name => $"{MNEMOCODE} - {ACTIVE_PROTOCOL.ToLower()}{(string.IsNullOrWhiteSpace(DESCRIPTION) ? string.Empty : ", " + DESCRIPTION)}";
        }
    }
}
