/*
 * Carries one defect's drug text, series number, letter date and global id, but serializes only
 * the global id, as an ID_GOODS_DEFECT_GLOBAL node under the given root.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.GoodsDefect.Client
{
    public class TEST_DEFECT
    {
        string drug_txt;
        string series_number;
        string letter_date;
        /// <summary>
        /// Stays Guid.Empty until it is set, and ToXml writes it whatever its value.
        /// </summary>
        Guid id_goods_defect_global;

        public Guid ID_GOODS_DEFECT_GLOBAL
        {
            get { return id_goods_defect_global; }
            set{             
                id_goods_defect_global = value;
            }
        }

        public string DRUG_TXT{
            get { return drug_txt; }
            set{             
                drug_txt = value;
            }
        }
        public string SERIES_NUMBER{
            get { return series_number; }
            set{ 
                series_number = value;
            }
        }
        public string LETTER_DATE{
            get { return letter_date; }
            set{ 
                letter_date = value;
            }
        }
        public void ToXml(XmlNode root){
            Core.Utils.AddNode(root, "ID_GOODS_DEFECT_GLOBAL", ID_GOODS_DEFECT_GLOBAL);
        }
    }
}
