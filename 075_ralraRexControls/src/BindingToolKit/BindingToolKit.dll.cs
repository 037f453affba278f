/*
 * Declares the shared contracts of a data-binding toolkit: a flags enum of binding capabilities,
 * interfaces for objects that hold a binding context, raise or handle extended current-changed and
 * position-changed events, or create items, and two event delegates.
 */
namespace BindingToolKit {
    using System;
    using System.Windows.Forms;

    [System.Flags()]
    public enum CustomBindingImplementationCreateArgs
    {
        None = 0,
        AllowNew = 0x00000001,
        AllowRemove = 0x00000002,
        AllowEdit = 0x00000008,
        /// <summary>
        /// Each capability is a separate bit, so values combine with bitwise OR. For example,
        /// AllowNew | AllowEdit is 0x9.
        /// </summary>
        SupportsSorting = 0x00000004,
        SupportsSearching = 0x00000010,
    }

    public interface IBindingContextObserver
    {
        System.Windows.Forms.BindingContext BindingContext { get; set; }
    }

    public interface IBindingExtendedEventsListener
    {
        void CurrentChangedExHandler(object sender, BindingToolKit.CurrentChangedEventArgs e);

        /// <summary>
        /// The signature matches PositionChangedEventHandler, so this method can be subscribed to a
        /// provider's PositionChangedEx event directly.
        /// </summary>
        void PositionChangedExHandler(object sender, BindingToolKit.PositionChangedEventArgs e);
    }

    public interface IBindingExtendedEventsProvider
    {
        event AddingNewHandler AddingNew;

        event BindingToolKit.CurrentChangedEventHandler CurrentChangedEx;

        event BindingToolKit.PositionChangedEventHandler PositionChangedEx;
    }

    public interface IItemFactory
    {
        object[] CreationArgs { get; set; }

        object CreateItem();
    }

    internal interface ITypedDataSetComponent
    {        
        void SetDataSet(BindingToolKit.TypedDataSet dataSet);
    }

    public delegate void PositionChangedEventHandler(object sender, BindingToolKit.PositionChangedEventArgs e);

    public delegate void RemoveItemEventHandler(object sender, BindingToolKit.RemoveItemEventArgs e);
}
