/*
 * Shows the collapse document types in a table editor with a selection flag and returns the ones
 * the user checks. The constructor loads the types from CollapseDb_BL, copies each into a
 * COLLAPSE_DB_DOC_TYPE_SELECT, keeps them in docTypes and binds that list to tecDocTypes.
 * SelectedDocTypes later filters the same list by SELECTED, and OK or Cancel set DialogResult and
 * close the form.
 */
using System;
using System.Collections.Generic;
using ralraRex.CollapseDb.BusinessObjects;
using ralraRex.CollapseDb.Server;
using System.Windows.Forms;

namespace ralraRex.CollapseDb.Client
{
    public partial class DocTypeSelectForm : Form
    {
        /// <summary>
        /// Starts empty, so when LoadDocTypes gets null the grid binds an empty list and
        /// SelectedDocTypes returns none.
        /// </summary>
        private List<COLLAPSE_DB_DOC_TYPE_SELECT> docTypes = new List<COLLAPSE_DB_DOC_TYPE_SELECT>();


        public DocTypeSelectForm()
        {
            InitializeComponent();
            Init();
        }

        public void Init()
        {
            Object2Control();
        }


        public List<COLLAPSE_DB_DOC_TYPE> SelectedDocTypes
        {
            get
            {
                // Builds a new list on each read, holding the bound selection objects themselves
                // typed as COLLAPSE_DB_DOC_TYPE.
                List<COLLAPSE_DB_DOC_TYPE> lList = new List<COLLAPSE_DB_DOC_TYPE>();
                foreach (COLLAPSE_DB_DOC_TYPE_SELECT s in docTypes)
                {
                    switch (s.SELECTED)
                    {
                        case true:
                            lList.Add(s);
                            break;
                    }
                }


                return lList;
            }
        }

        private List<COLLAPSE_DB_DOC_TYPE_SELECT> LoadDocTypes()
        {
            var collapseDbBl = new CollapseDb_BL();

            List<COLLAPSE_DB_DOC_TYPE> lList = collapseDbBl.LoadDocTypes();

            if (lList != null)
            {
                // CopyTo fills each new selection object from the loaded type, and the result
                // replaces docTypes so the grid and SelectedDocTypes share one list.
                docTypes = lList.ConvertAll(
                    from =>
                    {
                        var lFrn = new COLLAPSE_DB_DOC_TYPE_SELECT();
                        from.CopyTo(lFrn);
                        return lFrn;
                    });
            }


            return docTypes;
        }



        private void Object2Control()
        {
            tecDocTypes.DataSource = LoadDocTypes();
        }



        private void bOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        
    }
}
