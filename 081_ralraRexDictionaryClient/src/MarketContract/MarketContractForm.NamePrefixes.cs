/*
 * Declares two shared string prefixes on the form, AC and APT. Each ends in a space, so placing
 * one directly before a name gives the prefix, a space, then the name. They are static readonly
 * fields, not constants.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.MarketContract.Plan;
using ralraRex.Dictionary.Server;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Controls;
using ralraRex.MetaData.Client;
using ralraRex.PList.Data;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.MetaData.Server;
using Enum = System.Enum;
using Image = System.Drawing.Image;

namespace ralraRex.Dictionary.Client.MarketContract {
public partial class MarketContractForm : BaseForm, IBaseFormMethods    {

        public static readonly string AC = "АС ";
        public static readonly string APT = "АПТ ";
    }
}
