/*
 * Defines event argument types and barcode-kind helpers for the client controls.
 * BeforePluginShowEventArgs lets a handler cancel showing a plugin through the inherited Cancel
 * flag. ValuesChangedEventArgs carries the result lists of a search and, for a barcode search
 * resolved as KIZ, takes the marking from the first lot. SKValusIndicatorEmpty always reports the
 * plain barcode kind, and SKDescription maps SKValus members to display texts and back: Parse
 * works from the text, FromString from the member name.
 */
using System;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.Controls
{
    /// <summary>
    /// Cancel starts false from the parameterless base constructor, and a handler sets it to stop
    /// the show. Init is passed through unchanged for the handler to read.
    /// </summary>
    public class BeforePluginShowEventArgs : System.ComponentModel.CancelEventArgs
    {
        private readonly object pluginWrapper;
        private readonly bool init;

        public object PluginWrapper
        {
            get { return pluginWrapper; }
        }

        public bool Init
        {
            get { return init; }
        }

        public BeforePluginShowEventArgs(object pluginWrapper, bool init)
            : base()
        {
            this.pluginWrapper = pluginWrapper;
            this.init = init;
        }
    }

    /// <summary>
    /// All values are fixed at construction. The lists are stored as passed, so changes a handler
    /// makes to their contents are seen by every other holder of the same lists.
    /// </summary>
    public class ValuesChangedEventArgs : System.EventArgs
    {
        private readonly SearchType _searchType;
        private readonly System.Collections.Generic.List<DataRowItem> _goods;
        private readonly System.Collections.Generic.List<DataRowItem> _lots;
        private readonly System.Collections.Generic.List<DataRowItem> _services;
        private readonly Dictionary.Client.Controls.GoodsFoundSource _barcodeSource;
        private readonly string _searchText;
        private readonly int _barcodeQuantity;
        private readonly Kiz.Extensions.Markings.KizLot _kiz;

        public SearchType SearchType
        {
            get { return this._searchType; }
        }

        public System.Collections.Generic.List<DataRowItem> Goods
        {
            get { return this._goods; }
        }

        public System.Collections.Generic.List<DataRowItem> Lots
        {
            get { return this._lots; }
        }

        public System.Collections.Generic.List<DataRowItem> Services
        {
            get { return this._services; }
        }

        public Dictionary.Client.Controls.GoodsFoundSource BarcodeSource
        {
            get { return this._barcodeSource; }
        }

        public Int32 BarcodeQuantity
        {
            get { return this._barcodeQuantity; }
        }

        public String SearchText
        {
            get { return this._searchText; }
        }

        public Kiz.Extensions.Markings.KizLot Kiz
        {
            get { return _kiz; }
        }

        public ValuesChangedEventArgs(SearchType searchType,
            System.Collections.Generic.List<DataRowItem> goods,
            System.Collections.Generic.List<DataRowItem> lots,
            System.Collections.Generic.List<DataRowItem> services,
            Dictionary.Client.Controls.GoodsFoundSource barcodeSource,
            Int32 barcodeQuantity,
            string searchText)
        {
            this._searchType = searchType;
            this._barcodeQuantity = barcodeQuantity;
            this._barcodeSource = barcodeSource;
            this._lots = lots;
            this._goods = goods;
            this._services = services;
            this._searchText = searchText;

            // Kiz stays null unless three conditions all hold: the search was by barcode, the
            // source is KIZ, and the first lot is a DataRowItemKiz. Any other lot type or an empty
            // lot list leaves it null. In this KIZ barcode case lots must not be null, because its
            // Count is read.
            this._kiz = null;
            if (this._searchType == SearchType.ByBarcode)
            {
                if (this._barcodeSource == Dictionary.Client.Controls.GoodsFoundSource.KIZ)
                {
                    DataRowItem rowitem = lots.Count > 0 ? lots[0] : null;
                    if (rowitem != null)
                    {
                        DataRowItemKiz itemkiz = rowitem as DataRowItemKiz;
                        if (itemkiz != null)
                        {
                            this._kiz = itemkiz.Kiz;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns Guid.Empty for any text the Guid constructor rejects, including null, because
        /// every exception is caught.
        /// </summary>
        private static Guid GetGuid(string code)
        {
            try
            {
                return new Guid(code);
            }
            catch
            {
                return Guid.Empty;
            }
        }
    }

    /// <summary>
    /// Always reports SKValus.SK and keeps no state.
    /// </summary>
    public class SKValusIndicatorEmpty : ISKValusIndicator
    {
        public SKValus GetCurrentSkValus()
        {
            return SKValus.SK;
        }
    }

    public class SKDescription
    {
        private readonly SKValus value;
        private readonly string description;

        public SKValus Value
        {
            get { return value; }
        }

        public string Description
        {
            get { return description; }
        }

        /// <summary>
        /// Builds an SKDescription for each enum value and returns the first value whose
        /// description equals the given text exactly, with case and spacing counted. Text that
        /// matches no value throws ArgumentOutOfRangeException.
        /// </summary>
        public static SKValus Parse(string description)
        {
            Array arr = System.Enum.GetValues(typeof(SKValus));
            foreach (SKValus item in arr)
            {
                SKDescription ready_to_eat = new SKDescription(item);
                if (description == ready_to_eat.description)
                {
                    return item;
                }
            }
            throw new System.ArgumentOutOfRangeException("Неизвестная операция");
        }

        /// <summary>
        /// Only the four listed members get a description. Any other value leaves description null,
        /// so ToString returns null and Parse cannot reach that value with non-null text.
        /// </summary>
        public SKDescription(SKValus _param)
        {
            value = _param;
            switch (value)
            {
                case SKValus.SK:
                    description = "Штрих-код";
                    break;
                case SKValus.ISK:
                    description = "Внутренний ШК";
                    break;
                case SKValus.ESK:
                    description = "Внешний ШК";
                    break;
                case SKValus.KIZ:
                    description = "КИЗ";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Two descriptions are equal when their texts match, not their values. Any other object
        /// falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            SKDescription skd = obj as SKDescription;
            if (skd != null)
            {
                return skd.description == description;
            }
            return base.Equals(obj);
        }
        /// <summary>
        /// Matches the member name exactly and case-sensitively. An unknown or null name yields
        /// SKValus.SK instead of throwing.
        /// </summary>
        public static SKValus FromString(string _name)
        {
            SKValus ret = SKValus.SK;
            string[] names = System.Enum.GetNames(typeof(SKValus));

            foreach (string name in names)
            {
                if (name == _name)
                {
                    ret = (SKValus)System.Enum.Parse(typeof(SKValus), name);
                    break;
                }
            }
            return ret;
        }

        public override int GetHashCode()
        {
            return ((object)value).GetHashCode();
        }

        public override string ToString()
        {
            return description;
        }
    }
}
