/*
 * Wraps one pricing condition parameter in a WinForms editor chosen by the parameter's type: a
 * dictionary selector for references, a numeric box for decimals and a checkbox for booleans. The
 * constructor builds the control once. Value, Text, AsGuid and ControlValueChanged then branch on
 * the control's runtime type, so callers read and write a decimal whichever editor is shown.
 * Validate checks only that a reference parameter has a selection, and Dispose releases the
 * created control.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.Pricing.BusinessObjects;

namespace ralraRex.Pricing.Client
{
    /// <summary>
    /// Обертка для редакторов параметров ценовых описаний
    /// </summary>
    public class ConditionParameterValueEditor : IDisposable
    {
        public ConditionParameterValueEditor(PRICING_CONDITION_PARAM parameter)
        {
            if (parameter==null)
            {
                throw new ArgumentNullException("parameter");
            }

            // CreateControl throws InvalidOperationException for an unknown PARAM_TYPE, so
            // construction fails before ParameterType is assigned.
            Control = CreateControl(parameter);
            ParameterType = parameter.PARAM_TYPE;
        }

        public Control Control { get; private set; }

        /// <summary>
        /// Maps each editor to a decimal: the selector's Id, the numeric box's value, or 1/0 for
        /// the checkbox. For example, a checked box reads 1.
        /// </summary>
        public decimal Value
        {
            get
            {
                if (Control is MetaPluginDictionarySelectControl)
                {
                    return (decimal)((MetaPluginDictionarySelectControl)Control).Id;
                }

                if (Control is ralraRexNumericBox)
                {
                    return ((ralraRexNumericBox)Control).Value;
                }

                if (Control is CheckBox)
                {
                    return ((CheckBox)Control).Checked ? 1 : 0;
                }
                
                return 0;
            }
            set
            {
                // The cast to long truncates any fraction, so 3.7 becomes Id 3. A value outside
                // the long range throws OverflowException.
                if (Control is MetaPluginDictionarySelectControl)
                {
                    ((MetaPluginDictionarySelectControl)Control).Id = (long)value;
                }

                if (Control is ralraRexNumericBox)
                {
                    ((ralraRexNumericBox)Control).Value = value;
                }

                // Any nonzero value checks the box, so setting 5 and reading back gives 1.
                if (Control is CheckBox)
                {
                    ((CheckBox)Control).Checked = value!=0;
                }
            }
        }

        /// <summary>
        /// Only the dictionary selector carries a Guid. For numeric or checkbox editors both
        /// accessors throw InvalidOperationException, so check IsDictionarySelector before using
        /// this property.
        /// </summary>
        public Guid AsGuid
        {
            get
            {
                if (Control is MetaPluginDictionarySelectControl)
                {
                   return ((MetaPluginDictionarySelectControl)Control).Guid;
                }

                throw new InvalidOperationException(string.Format("{0} doesn't support Guid value", Control.GetType()));
            }
            set
            {
                if (Control is MetaPluginDictionarySelectControl)
                {
                    ((MetaPluginDictionarySelectControl)Control).Guid = value;
                    return;
                }

                throw new InvalidOperationException(string.Format("{0} doesn't support Guid value", Control.GetType()));            
            }
        }


        /// <summary>
        /// Gives display text rather than the stored value: the selector's own text, the number
        /// formatted with the current culture by Convert.ToString, or a Russian "set"/"not set"
        /// word for the checkbox.
        /// </summary>
        public string Text
        {
            get
            {
                if (Control is MetaPluginDictionarySelectControl)
                {
                    return ((MetaPluginDictionarySelectControl)Control).Text;
                }

                if (Control is ralraRexNumericBox)
                {
                    return Convert.ToString(((ralraRexNumericBox)Control).Value);
                }

                if (Control is CheckBox)
                {
                    return ((CheckBox)Control).Checked ? "установлен" : "не установлен";
                }
                
                return null;
            }
        }

        public string ParameterType { get; private set; }

        public bool IsDictionarySelector { get { return Control is MetaPluginDictionarySelectControl; } }


        /// <summary>
        /// Forwards subscription to whichever change event the concrete control exposes. The
        /// handler is attached to the control itself, so it must be removed with the same delegate
        /// instance.
        /// </summary>
        public event EventHandler ControlValueChanged
        {
            add
            {
                if (Control is MetaPluginDictionarySelectControl)
                {
                    ((MetaPluginDictionarySelectControl)Control).ValueChanged += value;
                }

                if (Control is ralraRexNumericBox)
                {
                    ((ralraRexNumericBox)Control).ValueChanged += value;
                }

                if (Control is CheckBox)
                {
                    ((CheckBox)Control).CheckedChanged += value;
                }
            }
            remove
            {
                if (Control is MetaPluginDictionarySelectControl)
                {
                    ((MetaPluginDictionarySelectControl)Control).ValueChanged -= value;
                }

                if (Control is ralraRexNumericBox)
                {
                    ((ralraRexNumericBox)Control).ValueChanged -= value;
                }

                if (Control is CheckBox)
                {
                    ((CheckBox)Control).CheckedChanged -= value;
                }
            }
        }

        /// <summary>
        /// Only reference parameters can fail, when the selected Id reads as 0. In that case the
        /// out control is the editor itself, so the caller gets both the message and the control at
        /// fault. On success both outs are null.
        /// </summary>
        public bool Validate(out string message, out Control control)
        {
            if (ParameterType == PRICING_CONDITION_PARAM.TypeRef && Value == 0)
            {
                message = string.Format("Не выбрано значение");
                control = Control;
                return false;
            }

            message = null;
            control = null;
            return true;
        }


        private Control CreateControl(PRICING_CONDITION_PARAM parameter)
        {
            Control control = null;

            // The selector is told which dictionary to list through the parameter's plugin code.
            if (parameter.PARAM_TYPE == PRICING_CONDITION_PARAM.TypeRef)
            {
                control = new MetaPluginDictionarySelectControl
                    {
                        PluginMnemocode = parameter.GetPluginCode()
                    };
            }

            if (parameter.PARAM_TYPE == PRICING_CONDITION_PARAM.TypeDecimal)
            {
                // Right alignment is set on the numeric box's text, and on the checkbox's caption
                // below.
                control = new ralraRexNumericBox
                {
                    TextAlign = HorizontalAlignment.Right
                };
            }

            if (parameter.PARAM_TYPE == PRICING_CONDITION_PARAM.TypeBool)
            {
                control = new CheckBox
                {
                    TextAlign = System.Drawing.ContentAlignment.MiddleRight
                };
            }

            // No branch matched, so the parameter type has no editor and construction must stop
            // here.
            if (control == null)
            {
                throw new InvalidOperationException(string.Format("Неизвестный типа редактора '{0}'", parameter.PARAM_TYPE));
            }
            return control;
        }

        /// <summary>
        /// Disposes the editor control this wrapper created. The wrapper holds no other resources.
        /// </summary>
        public void Dispose()
        {
            if (Control != null)
            {
                 Control.Dispose();
            }
        }
    }
}
