using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.LabelPrinting.BusinessObjects;

namespace ralraRex.LabelPrinting.Client
{
    /// <summary>
    /// An editor of the parameters of one condition expression.
    /// </summary>
    public interface IExpressionParamEditingControl
    {
        event EventHandler ValueChanged;

        Control Control { get; }

        void SetValue(List<LABEL_PRINT_COND_EXPR_PARAM> value, bool isRef);

        void GetValue(LABEL_PRINT_COND_EXPR expr);

        void Init(LABEL_PRINT_COND_EXPR expr);
    }
}
