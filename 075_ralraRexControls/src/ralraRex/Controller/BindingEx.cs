/*
 * Binds one property of a WinForms control to one property of a data source, either a plain object
 * or, for an ITypedList, whichever row the control's binding manager holds as current. PullData
 * copies source to control at construction and on every CurrentChanged. PushData copies control to
 * source when the control raises Validating, converting types with Convert.ChangeType and showing
 * any failure through a private ErrorProvider. A static table keeps one binding per control, so
 * binding a control again disposes its previous binding; the control's Disposed event also
 * disposes the binding.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;
using ralraRex.Interfaces;

namespace ralraRex.Controller
{
    /// <summary>
    /// Class BindingEx.
    /// </summary>
    public class BindingEx : IDisposable
    {
        private string _propertyName;
        private object _dataSource;
        private string _dataMember;

        private object _originalValue;

        private Control _control;
        private PropertyDescriptor _controlPropertyDescriptor;

        private PropertyDescriptor _sourcePropertyDescriptor;
        private BindingManagerBase _bindingManagerBase;

        private ErrorProvider _errorProvider;

        private EventHandler bmb_CurrentChangedEventHandler;
        private CancelEventHandler control_ValidateEventHandler;

        /// <summary>
        /// Shared by all instances and keyed by control; holds the binding last created for each
        /// control until that binding is disposed.
        /// </summary>
        private static Hashtable controlBindings = new Hashtable();

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingEx"/> class.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="dataSource">The data source.</param>
        /// <param name="dataMember">The data member.</param>
        /// <param name="control">The control.</param>
        public BindingEx( string propertyName, object dataSource, string dataMember, Control control )
        {
            _propertyName = propertyName;
            _dataSource = dataSource;
            _dataMember = dataMember;
            _control = control;

            // Descriptor for the control side, such as Text; ControlPropertyValue reads and writes
            // through it.
            IPropertyAccessHelper helper = PropertyAccessHelperFactory.Create( control.GetType() );
            _controlPropertyDescriptor = helper.GetPropertyDescriptor( propertyName );

            // Stored so Dispose can remove the same delegate from Validating.
            control_ValidateEventHandler = new CancelEventHandler( control_Validate );

            control.Validating += control_ValidateEventHandler;
            control.Disposed += new EventHandler( control_Disposed );

            _errorProvider = new ErrorProvider();
            _errorProvider.SetIconAlignment( _control, ErrorIconAlignment.TopLeft );

            if( dataSource is ITypedList )
            {
                ITypedList typedList = dataSource as ITypedList;
                // An empty accessor array asks for the properties of the list's items, so
                // dataMember names an item property rather than a member of the list.
                PropertyDescriptorCollection properties = typedList.GetItemProperties( new PropertyDescriptor[]
                { } );
                _sourcePropertyDescriptor = properties.Find( _dataMember, false );
                // BindingContext returns the same manager for the same source, so moving its
                // position from another bound control repoints this binding too.
                _bindingManagerBase = _control.BindingContext[dataSource];
                bmb_CurrentChangedEventHandler = new EventHandler( bmb_CurrentChanged );
                _bindingManagerBase.CurrentChanged += bmb_CurrentChangedEventHandler;
                PullData();
            }
            else
            {
                IPropertyAccessHelper sourceHelper = PropertyAccessHelperFactory.Create( dataSource.GetType() );
                _sourcePropertyDescriptor = sourceHelper.GetPropertyDescriptor( _dataMember );
                // List sources are pulled above and again when CurrentChanged
                // fires.
                PullData();
            }

            // The previous binding is disposed first; it is still the registered one, so its
            // Dispose removes its own entry, and the next line stores this binding.
            IDisposable oldBinding = controlBindings[control] as IDisposable;
            if( oldBinding != null )
                ( oldBinding ).Dispose();
            controlBindings[control] = this;

            // Captured once, after the first pull, as the baseline for IsChanged; later pulls on
            // CurrentChanged leave it unchanged.
            OriginalValue = ControlPropertyValue;
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        /// <value>The name of the property.</value>
        public string propertyName
        {
            get
            {
                return _propertyName;
            }
        }

        /// <summary>
        /// Gets the data source.
        /// </summary>
        /// <value>The data source.</value>
        public object dataSource
        {
            get
            {
                return _dataSource;
            }
        }

        /// <summary>
        /// Gets the data member.
        /// </summary>
        /// <value>The data member.</value>
        public string dataMember
        {
            get
            {
                return _dataMember;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is changed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is changed; otherwise, <c>false</c>.
        /// </value>
        public bool IsChanged
        {
            get
            {
                // Static object.Equals, so two nulls count as unchanged and boxed values compare
                // by value.
                return !Equals( ControlPropertyValue, OriginalValue );
            }
        }

        private object CurrentObjectPropertyValue
        {
            get
            {
                if( CurrentObject == null )
                    return null;
                return _sourcePropertyDescriptor.GetValue( CurrentObject );
            }
            set
            {
                if( CurrentObject == null )
                    return;
                _sourcePropertyDescriptor.SetValue( CurrentObject, value );
            }
        }

        private object ControlPropertyValue
        {
            get
            {
                return _controlPropertyDescriptor.GetValue( _control );
            }
            set
            {
                _controlPropertyDescriptor.SetValue( _control, value );
            }
        }

        private object CurrentObject
        {
            get
            {
                // Without a binding manager the data source itself is the bound object.
                if( _bindingManagerBase == null )
                    return _dataSource;

                // Position is -1 when the list is empty; then reads give null and writes are
                // ignored.
                if( _bindingManagerBase.Position < 0 )
                    return null;
                return _bindingManagerBase.Current;
            }
        }

        private object OriginalValue
        {
            get
            {
                return _originalValue;
            }
            set
            {
                _originalValue = value;
            }
        }


        private void PullData()
        {
            object value = CurrentObjectPropertyValue;
            Type valueType = _controlPropertyDescriptor.PropertyType;
            // For a Nullable<T> control property, a non-null source value is converted to T and
            // then wrapped, e.g. a long 7 for an int? property becomes 7.
            if( valueType.IsGenericType && typeof( Nullable<> ).Equals( valueType.GetGenericTypeDefinition() ) )
            {
                //control.PropertyValue is Nullable<>
                Type tempType = valueType.GetGenericArguments()[0];
                if( value != null )
                {
                    value = Convert.ChangeType( value, tempType );
                    value = Activator.CreateInstance( valueType, new object[]
                    {
                        value
                    } );
                }
            }
            else
            {
                //if control.PropertyValue is not Nullable<>
                if( value != null )
                    value = Convert.ChangeType( value, _controlPropertyDescriptor.PropertyType );                
            }

            // Null reaches the control unchanged; otherwise int 5 into a string Text becomes "5".
            // Conversion failures are not caught here and escape the constructor or the
            // CurrentChanged handler.
            ControlPropertyValue = value;
        }

        private void PushData()
        {
            // Convert the data type automatically
            object value = ControlPropertyValue;

            //针对MiniUI中的表达式问题暂时处理
            if( value == null && _sourcePropertyDescriptor.PropertyType == typeof( DateTime ) )
            {
                // A null control value for a non-nullable DateTime source is stored as
                // DateTime.MinValue, bypassing conversion and the equality check below.
                CurrentObjectPropertyValue = DateTime.MinValue;
                return;
            }

            // For Nullable<T> the conversion targets T, e.g. int? gives int.
            Type targetType = _sourcePropertyDescriptor.PropertyType;
            Type underlyingType = Nullable.GetUnderlyingType( targetType );
            if( underlyingType != null )
                targetType = underlyingType;
            // Null goes to Convert.ChangeType only when the target is not nullable, which throws
            // for a value type. Example: Text "12" into an int? source converts to 12, while ""
            // throws FormatException.
            if( value != null || underlyingType == null )
                value = Convert.ChangeType( value, targetType );
            // Read first so an equal value skips the write, e.g. pushing 12 onto a source already
            // holding 12 runs no setter.
            object propertyValue = CurrentObjectPropertyValue;

            // Check for changed value before setting it.
            // if value are the same, immediately return
            if( propertyValue != null && propertyValue.Equals( value ) || 
                propertyValue == null && value == null )
                return;

            CurrentObjectPropertyValue = value;
        }

        private void bmb_CurrentChanged( object sender, EventArgs e )
        {
            PullData();
        }

        private void control_Validate( object sender, CancelEventArgs e )
        {
            try
            {
                // Any exception from conversion or the source setter is shown beside the control
                // and cancels Validating, keeping focus there until the value is valid; success
                // clears the earlier message.
                PushData();
                _errorProvider.SetError( _control, "" );
            }
            catch( Exception ex )
            {
                _errorProvider.SetError( _control, ex.Message );
                e.Cancel = true;
            }
        }

        private void control_Disposed( object sender, EventArgs e )
        {
            Dispose();
        }


        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            if( _control != null )
            {
                _control.Validating -= control_ValidateEventHandler;
                // Removes the entry only while this binding is the registered one, so disposing a
                // replaced binding never drops its successor.
                if( controlBindings[_control] == this )
                    controlBindings.Remove( _control );
            }

            if( _errorProvider != null )
            {
                // Cleared while _control is still set, because SetError needs the control.
                _errorProvider.SetError( _control, "" );
            }

            _control = null;
            _dataMember = null;
            _dataSource = null;
            _propertyName = null;

            // Only list bindings subscribed to CurrentChanged, so the handler field acts as the
            // flag; it is nulled at the end, so a second Dispose finds every field cleared and
            // does nothing more.
            if( bmb_CurrentChangedEventHandler != null )
            {
                _bindingManagerBase.CurrentChanged -= bmb_CurrentChangedEventHandler;
            }
            _bindingManagerBase = null;

            if( _errorProvider != null )
            {
                _errorProvider.ContainerControl = null;
                _errorProvider.Dispose();
                _errorProvider = null;
            }

            bmb_CurrentChangedEventHandler = null;
        }

        #endregion

    }
}
