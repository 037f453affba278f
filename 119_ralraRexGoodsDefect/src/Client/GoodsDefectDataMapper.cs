/*
 * Stores the last barcode file path and a text encoding name as settings under an XML node, and
 * uses that encoding to convert strings. LoadSettings reads the LAST_FILE and ENCODING values into
 * fields, and SaveSettings writes each back only when it is non-blank. TryConvertString looks up
 * the stored encoding name and hands the string to ConvertString with that code page's encoding
 * and the system default encoding.
 */
using System;
using System.Text;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.GoodsDefect.BaseClasses;

namespace ralraRex.GoodsDefect.Client
{
    public class GoodsDefectDataMapper : DataMapper
    {

        #region field
        private string lastFileName;
        private string encoding;
        public string Encoding
        {
            get { return encoding; }
            set { encoding = value; }
        }
        #endregion

        #region property
        /// <summary>
        /// 记忆最后一次放置条形码的文本文件位置
        /// </summary>
        public string LastFileName
        {
            get { return lastFileName; }
            set { lastFileName = value; }
        }
        #endregion

        #region constructor function
        public GoodsDefectDataMapper(ObjectLoader loader, DataMapperForm form)
            : base(loader, form)
        {
        }

        /// <summary>
        /// Supplies a new GoodsDefectDataMapperForm, so callers need only a loader.
        /// </summary>
        public GoodsDefectDataMapper(ObjectLoader loader)
            :
            base(loader, new GoodsDefectDataMapperForm())
        {
        }
        #endregion

        #region override function
       
        /// <summary>
        /// 装入本次操作配置
        /// </summary>
        /// <param name="root"></param>
        public override void LoadSettings(XmlNode root)
        {
        
            lastFileName = Utils.GetString(root, "LAST_FILE");
            // A missing value becomes empty rather than null, so the Trim call in SaveSettings is
            // safe after loading.
            if (lastFileName == null) lastFileName = string.Empty;
            Encoding = Utils.GetString(root, "ENCODING");
            if (Encoding == null) Encoding = string.Empty; 

        }

        /// <summary>
        /// 保持本次操作配置
        /// </summary>
        /// <param name="root"></param>
        public override void SaveSettings(XmlNode root)
        {
            // A whitespace-only path is not written, so the next load yields an empty string.
            if (LastFileName != null && !string.IsNullOrEmpty(LastFileName.Trim()))
                Utils.AddNode(root, "LAST_FILE", LastFileName);
            if (Encoding != null && !string.IsNullOrEmpty(Encoding.Trim()))
                Utils.AddNode(root, "ENCODING", Encoding);
        }

        
        public string TryConvertString(string s)
        {
            object TmpEncodingEnum = EncodingDescription.GetEncodingEnum(Encoding);
            // A null lookup result leaves the string unchanged.
            if (TmpEncodingEnum == null) return s;
            EncodingEnum loadedEncoding = (EncodingEnum)TmpEncodingEnum;
            switch (loadedEncoding)
            {
                // Default needs no conversion, so s is returned as is.
                case EncodingEnum.Default: return s;
                default: return ConvertString(s, System.Text.Encoding.GetEncoding(EncodingDescription.GetCodePage(loadedEncoding)), System.Text.Encoding.Default);
            }
        }
        #endregion  
    }
}
