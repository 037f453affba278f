/*
 * Collects supplier goods codes whose link lookup found no items or several items, and renders
 * them as a two-section text report. The two static lists are shared by every caller, so a run
 * calls Clear first, then Add for each lookup result, then ToString to read the report.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Args;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Import;

namespace ralraRex.UpdateServer.Tasks.ImportDigitalInvoice
{
    internal static class CustomGoodsConcurLog
    {
        public static void Clear()
        {
            m_linksHaveNotRelation.Clear();
            m_linksHaveAbove1Relation.Clear();
        }

        /// <summary>
        /// Sorts one lookup result by its item count. Zero items lists the link as unmatched, more
        /// than one lists it as ambiguous, and exactly one asks both lists to remove the incoming
        /// link. The Exists checks compare InvoiceItemGoodsCode, so each list holds a code at most
        /// once however often it is looked up.
        /// </summary>
        public static void Add( GetDigitalInvoiceItemGoodsLinkArg aArg )
        {
            if ( aArg.Items.Count == 0 )
            {
                if ( !m_linksHaveNotRelation.Exists( x => x.InvoiceItemGoodsCode == aArg.Link.InvoiceItemGoodsCode ) )
                {
                    m_linksHaveNotRelation.Add( aArg.Link );
                }
            }
            else if ( aArg.Items.Count == 1 )
            {
                if ( m_linksHaveNotRelation.Exists( x => x.InvoiceItemGoodsCode == aArg.Link.InvoiceItemGoodsCode ) )
                {
                    m_linksHaveNotRelation.Remove( aArg.Link );
                }

                if ( m_linksHaveAbove1Relation.Exists( x => x.InvoiceItemGoodsCode == aArg.Link.InvoiceItemGoodsCode ) )
                {
                    m_linksHaveAbove1Relation.Remove( aArg.Link );
                }
            }
            else if ( aArg.Items.Count > 1 )
            {
                if ( !m_linksHaveAbove1Relation.Exists( x => x.InvoiceItemGoodsCode == aArg.Link.InvoiceItemGoodsCode ) )
                {
                    m_linksHaveAbove1Relation.Add( aArg.Link );
                }
            }
        }

        /// <summary>
        /// Builds the report. Each non-empty list gets its Russian heading (codes with no links,
        /// codes with several links) and then one code per line, and a blank line follows the first
        /// section. With both lists empty the result is an empty string.
        /// </summary>
        public static string ToString()
        {
            var text = new StringBuilder();
            if ( m_linksHaveNotRelation.Any() )
            {
                text.AppendLine( "Коды поставщиков по которым нет связок: " );
                foreach ( var link in m_linksHaveNotRelation )
                {
                    text.AppendLine( link.InvoiceItemGoodsCode );
                }

                text.AppendLine( "" );
            }

            if ( m_linksHaveAbove1Relation.Any() )
            {
                text.AppendLine( "Коды поставщиков по которым несколько связок: " );
                foreach ( var link in m_linksHaveAbove1Relation )
                {
                    text.AppendLine( link.InvoiceItemGoodsCode );
                }
            }

            return text.ToString();
        }

        private static readonly List<DigitalInvoiceItemGoodsLink> m_linksHaveNotRelation = new List<DigitalInvoiceItemGoodsLink>();

        private static readonly List<DigitalInvoiceItemGoodsLink> m_linksHaveAbove1Relation = new List<DigitalInvoiceItemGoodsLink>();
    }
}
