/*
 * Binds a file-and-encoding picker to a GoodsDefectDataMapper: Object2Control copies the mapper's
 * last file name and encoding into the controls, and Control2Object writes them back before the
 * base form handles the rest. Picking an existing file or a new encoding stores it on the mapper
 * at once and reruns Object2Control. Each time a handler updates its control in code, it detaches
 * itself first, because the handlers call Object2Control and would otherwise re-enter it. LoadData
 * reads field names and the first row through the mapper's accessor behind a progress dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using ralraRex.GoodsDefect.BaseClasses;
using ralraRex.CommonEx.Controls;
using System.IO;

namespace ralraRex.GoodsDefect.Client
{
	/// <summary>
	/// This class represents a console dialog of DataMapper, 
	/// that can be embedded in user applications, e.g. in a dialog screen.
	/// </summary>
	[ToolboxItem(false)]
	public partial class GoodsDefectDataMapperForm : GoodsDefectBaseDataMapperForm, IGoodsDefectDataMapperFormMethods
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GoodsDefectDataMapperForm"/> class.
		/// </summary>
		public GoodsDefectDataMapperForm()
		{
			InitializeComponent();
		}

        private void selectFile_ValueChanged(object sender, EventArgs e)
        {
            // A path that does not exist yet, such as one half typed, changes nothing on the
            // mapper.
            if( File.Exists( selectFile.Text))
            {
                GoodsDefectDataMapper gdm = (GoodsDefectDataMapper)Mapper;
                gdm.LastFileName = selectFile.Text;
                Object2Control();
            }
        }

        private void InitEncodings()
        {
            // Detached while the list is rebuilt so that clearing and adding items does not store
            // an encoding or refresh the form.
            cbEncoding.SelectedIndexChanged -= cbEncoding_SelectedIndexChanged;
            cbEncoding.Items.Clear();
            Array encodings = Enum.GetValues( typeof( EncodingEnum)); 
            foreach(EncodingEnum encoding in encodings)
            {
                cbEncoding.Items.Add( new EncodingDescription( encoding));
            }
            cbEncoding.SelectedIndexChanged += cbEncoding_SelectedIndexChanged;
        }
        
        /// <summary>
        /// Attached as the progress dialog's DoWork handler; the argument array is [mapper, file
        /// name, fields, row], and this method fills slots 2 and 3 for LoadData to read back.
        /// </summary>
        private void LoadFieldsAndGetRow( object sender, DoWorkEventArgs e)
        {
            object[] args = (object[])e.Argument;
            GoodsDefectDataMapper gdm = (GoodsDefectDataMapper)args[ 0];
            string fileName = (string)args[1];
            args[2] = gdm.Loader.Accessor.GetFields( fileName);
            args[3] = gdm.Loader.Accessor.GetRow( 0);
        }

        /// <summary>
        /// The list is passed by ref because it is replaced with the accessor's own list; if
        /// loading fails, the caller keeps the cleared, empty list.
        /// </summary>
        public void LoadData(ref List<string> dataFields)
        {
            dataFields.Clear();
            GoodsDefectDataMapper iMapper = (GoodsDefectDataMapper)Mapper; 
            object row;
            using( ProgressDialog psd = new ProgressDialog())
            {
                psd.DoWork += new DoWorkEventHandler(LoadFieldsAndGetRow);
                psd.Init( string.Format( "Загрузка данных из {0}...", selectFile.Text), false, new object[] { iMapper, selectFile.Text, null, null }); 
                psd.ShowDialog();
                if(psd.Error != null)
                {
                    return;
                }
                dataFields = (List<string>)((object[])psd.Parameters)[2];
                row = ((object[])psd.Parameters)[3];
            }
            // Each field that has a non-null value in the first row becomes "name,value"; for
            // example, field NAME with value abc gives NAME followed by a comma and
            // TryConvertString's result for abc, while a null value leaves the name bare.
            for(int i = 0; i < dataFields.Count; i++)
            {
                object val = iMapper.Loader.Accessor.GetValue( row, dataFields[i]);
                if( val != null)
                {
                    dataFields[i] = string.Format( "{0},{1}", dataFields[i], iMapper.TryConvertString( val.ToString()));
                }
            }
        }

        /// <summary>
        /// Loads control values from <see cref="GoodsDefectDataMapper"/> object.
        /// </summary>
		public override void Object2Control()
		{
            // для dBase нужно добавить dbf файлы в качестве опции
            if( Mapper.Loader.Accessor is DbfDataSourceAccessor)
            {
                const string dBaseFilter = "dBase III файлы (*.dbf)|*.dbf";
                // The check stops the dBase filter from being prepended again on each refresh.
                if( !selectFile.FileMask.Contains(dBaseFilter))
                {
                    selectFile.FileMask = string.Format( "{0}|{1}", dBaseFilter, selectFile.FileMask);
                }
            }
			GoodsDefectDataMapper iMapper = (GoodsDefectDataMapper)Mapper;
            string fileName = iMapper.LastFileName;

            // Setting Text with the handler attached would call selectFile_ValueChanged, which
            // calls this method again.
            selectFile.ValueChanged -= selectFile_ValueChanged;
            selectFile.Text = fileName;
            selectFile.ValueChanged += selectFile_ValueChanged;

            InitEncodings();
            // Detached so that setting the selection below does not write the encoding back and
            // refresh recursively.
            cbEncoding.SelectedIndexChanged -= new System.EventHandler( this.cbEncoding_SelectedIndexChanged);
            EncodingDescription.GetEncodingEnum(iMapper.Encoding);
            object obj = EncodingDescription.GetEncodingEnum(iMapper.Encoding);
            if( obj != null && obj is EncodingEnum)
            {
                cbEncoding.SelectedItem = obj;
            }
            else
            {
                cbEncoding.SelectedItem = EncodingEnum.Default;
            }

            cbEncoding.SelectedIndexChanged += new System.EventHandler( this.cbEncoding_SelectedIndexChanged);

            // The base form is refreshed only for a file that exists.
            if( File.Exists( fileName))
            {
                base.Object2Control();
            }
		}

        /// <summary>
        /// Sets the property values of the mapper object from values,
        /// entered by user in controls.
        /// </summary>
        public override void Control2Object()
		{
            GoodsDefectDataMapper iMapper = (GoodsDefectDataMapper)Mapper;
            iMapper.LastFileName = selectFile.Text;
            // If no item is selected, the mapper keeps its previous encoding.
            EncodingDescription ed = cbEncoding.SelectedItem as EncodingDescription;
            if( ed != null)
            {
                iMapper.Encoding = ed.Encoding.ToString();
            }
            base.Control2Object();
        }

        private void cbEncoding_SelectedIndexChanged(object sender, EventArgs e)
        {
            GoodsDefectDataMapper iMapper = (GoodsDefectDataMapper)Mapper;

            if( cbEncoding.SelectedItem != null)
            {
                EncodingDescription ed = cbEncoding.SelectedItem as EncodingDescription;
                if( ed != null)
                {
                    iMapper.Encoding = ed.Encoding.ToString();
                }
            }
            
            // Safe to call here because Object2Control detaches this handler while it rebuilds and
            // reselects the encoding list.
            Object2Control();
        }
    }
}
