/*
 * Loads and saves the client margin lot values by running stored procedures through
 * DataService_BL. Load maps the first result table to MarginOption objects with SqlLoader. Save
 * builds the save procedure call from six list items, where index 0 holds level 1 and index 5
 * holds level 6.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;

namespace ralraRex.Dictionary.Client.MarginOptions
{
    public class MarginOption_BL
    {
        public MarginOption_BL()
        {
            // Each instance gets its own DataService_BL, which both Load and Save use.
            DataService = new DataService_BL();
        }

        private DataService_BL DataService { get; set; }

        /// <summary>
        /// Загрузить значения клиентской маржи
        /// </summary>
        /// <returns></returns>
        public List<MarginOption> Load()
        {
            DataSet ds = DataService.Execute("EXEC USP_MARGIN_OPTIONS_LOAD");
            SqlLoader<MarginOption> loader = new SqlLoader<MarginOption>();
            // Only the first table of the DataSet is read, so any further result sets from the
            // procedure are ignored.
            return loader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Сохранить значения клиентской маржи
        /// </summary>
        /// <param name="items"></param>
        public void Save(List<MarginOption> items)
        {
            // Values are written straight into the SQL text with the invariant culture, so numbers
            // keep a dot as the decimal separator on any locale. The list must hold at least six
            // items, or items[5] throws ArgumentOutOfRangeException. Level 1 sends only its left
            // value and level 6 only its right value, so ten values go in total.
            DataService.Execute(string.Format(CultureInfo.InvariantCulture, @"EXEC USP_MARGIN_OPTIONS_SAVE @SIX_RIGHT={0}, @FIVE_LEFT={1}, @FIVE_RIGHT={2}, @FOUR_LEFT={3}, @FOUR_RIGHT={4}, @THREE_LEFT={5}, @THREE_RIGHT={6}, @TWO_LEFT={7}, @TWO_RIGHT={8}, @ONE_LEFT={9}",
                items[5].MARGIN_LOT_RIGHT, // 6 справа
                items[4].MARGIN_LOT_LEFT,  // 5 слева
                items[4].MARGIN_LOT_RIGHT, // 5 справа
                items[3].MARGIN_LOT_LEFT,  // 4 слева
                items[3].MARGIN_LOT_RIGHT, // 4 справа
                items[2].MARGIN_LOT_LEFT,  // 3 слева
                items[2].MARGIN_LOT_RIGHT, // 3 справа
                items[1].MARGIN_LOT_LEFT,  // 2 слева
                items[1].MARGIN_LOT_RIGHT, // 2 справа
                items[0].MARGIN_LOT_LEFT)); // 1 слева
        }
    }
}
