namespace ralraRex.Kiz.ErrorNotify.BusinessObject
{
    using System;

    /// <summary>  Error codes in kiz. </summary>
    public class KIZ_ERR_CODE
    {
        /// <summary>  Gets or sets the identifier kiz error code. </summary>
        /// <value>  The identifier kiz error code. </value>
        public int ID_KIZ_ERR_CODE { get; set; }

        /// <summary>  Gets or sets the identifier kiz error code global. </summary>
        /// <value>  The identifier kiz error code global. </value>
        public Guid ID_KIZ_ERR_CODE_GLOBAL { get; set; }

        /// <summary>  Gets or sets the code. </summary>
        /// <value>  The code. </value>
        public string CODE { get; set; }

        /// <summary>  Gets or sets the description. </summary>
        /// <value>  The description. </value>
        public string DESCRIPTION { get; set; }

        /// <summary>  Gets or sets the code by description. </summary>
        /// <value>  The code by description. </value>
        public string CODE_AND_DESCRIPTION
        {
            get
            {
                // Either part may be null, which string.Format turns into an empty string, giving
                // a leading or trailing space such as " text".
                return string.Format("{0} {1}", CODE, DESCRIPTION);
            }
        }
    }
}
