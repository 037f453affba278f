using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.ARMCasher_CALROREX.BusinessObjects
{
    /// <summary>
    /// Застрахованный (пациент) по полису: запрос в фонд и ответ фонда с правом на льготу.
    /// </summary>
    public class PEOPLES : IExportItem
    {
        /// <summary>
        /// Пишет застрахованного в запрос фонду (полис и имя пациента).
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_PATIENT", ID_PATIENT);
            Utils.AddNode(root, "S_POL", S_POL);
            Utils.AddNode(root, "N_POL", N_POL);
            Utils.AddNode(root, "PPL_FAM", PPL_FAM);
            Utils.AddNode(root, "PPL_IM", PPL_IM);
            Utils.AddNode(root, "PPL_OT", PPL_OT);
            Utils.AddNode(root, "PPL_DR", PPL_DR);
        }

        /// <summary>Пациент в фонде; 0 - права на льготу нет.</summary>
        public long ID_PATIENT { get; set; }

        /// <summary>Серия полиса.</summary>
        public string S_POL { get; set; }

        /// <summary>Номер полиса.</summary>
        public string N_POL { get; set; }

        public string PPL_FAM { get; set; }

        public string PPL_IM { get; set; }

        public string PPL_OT { get; set; }

        /// <summary>Дата рождения.</summary>
        public DateTime PPL_DR { get; set; }

        /// <summary>Код страховой компании (SCOMPANY.CODE).</summary>
        public string ID_SCOMPANY { get; set; }

        /// <summary>Начало и конец действия полиса.</summary>
        public DateTime DATE_BP { get; set; }

        public DateTime DATE_EP { get; set; }

        /// <summary>Франшиза (доля оплаты пациентом).</summary>
        public decimal FRANCHISE { get; set; }

        /// <summary>Остаток средств по полису.</summary>
        public decimal BALANCE { get; set; }
    }
}
