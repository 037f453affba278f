using System.Windows.Forms;
namespace ralraRex.Controls
{
    [System.ComponentModel.ToolboxItem( false )]
    public class CommandManager : System.ComponentModel.Component, IImageManager, ICommandManager
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        private ImageList imageDisabled;
        public virtual ImageList ImageEnabled
        {
            get
            {
                return this.imageEnabled;
            }
            set
            {
                this.imageEnabled = value;
            }
        }

        private ImageList imageEnabled;

        public virtual ImageList ImageDisabled
        {
            get
            {
                return this.imageDisabled;
            }
            set
            {
                this.imageDisabled = value;
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        protected void InitCommandItemInfos( ActionItem[] commandItemInfos )
        { 
            foreach( ActionItem commandItemInfo in commandItemInfos )
            {
                commandItemInfos_.Add( commandItemInfo.Code, commandItemInfo );
            }
        }

        private System.Collections.Hashtable commandItemInfos_ = new System.Collections.Hashtable();
        /// <summary>
        /// 构造
        /// </summary>
        public CommandManager( System.ComponentModel.IContainer container )
        {
            /// Required for Windows.Forms Class Composition Designer support
            container.Add( this );
            InitializeComponent();
        }
        /// <summary>
        /// 构造
        /// </summary>
        public CommandManager()
        {
            /// Required for Windows.Forms Class Composition Designer support
            InitializeComponent();
        }

        public ActionItem this[string code]
        {
            get
            {
                return commandItemInfos_[code]as ActionItem;
            }
        }
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ralraRex.Controls.CommandManager));
            this.imageEnabled = new System.Windows.Forms.ImageList(this.components);
            this.imageDisabled = new System.Windows.Forms.ImageList(this.components);
            //
            // imageEnabled
            //
            this.imageEnabled.ImageSize = new System.Drawing.Size(16, 16);
            this.imageEnabled.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageEnabled.ImageStream")));
            this.imageEnabled.TransparentColor = System.Drawing.Color.Transparent;
            //
            // imageDisabled
            //
            this.imageDisabled.ImageSize = new System.Drawing.Size(16, 16);
            this.imageDisabled.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageDisabled.ImageStream")));
            this.imageDisabled.TransparentColor = System.Drawing.Color.Transparent;
        }
        #endregion
    }
}
