/*
 * Writes the MindBox goods catalogue to a new file in the temp directory and reports the outcome.
 * GetFile picks a GUID-based .yml name and has CreateFile stream the document through an
 * XmlWriterWrapper. It then wraps either the path or any thrown exception in a
 * GoodsYmlLoadingResult, so callers check IsSuccessful instead of catching.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.XmlReportConstructor;

namespace ralraRex.Dictionary.Server.GoodsForMindBox
{
    public class GoodsYmlLoader
    {
        public GoodsYmlLoadingResult GetFile()
        {
            GoodsYmlLoadingResult result;

            try
            {
                var tempDir = Utils.TempDir();
                // Guid.NewGuid gives each call its own file name, so repeated or concurrent
                // exports do not write to the same path.
                var fileName = GetLocalFileName();
                var localPath = Path.Combine(tempDir, fileName);

                CreateFile(localPath);

                result = new GoodsYmlLoadingResult(localPath);
            }
            catch (Exception ex)
            {
                // Any exception, including one from the data load in Init, is returned inside the
                // result rather than rethrown.
                result = new GoodsYmlLoadingResult(ex);
            }

            return result;
        }

        private string GetLocalFileName()
        {
            return string.Format("{0}.yml", Guid.NewGuid());
        }

        private void CreateFile(string path)
        {
            var elementsCreator = new MindBoxElementsCreator();
            // Init must run before the Get*Element calls, which otherwise throw
            // InvalidOperationException; it loads all catalogue data once up front.
            elementsCreator.Init();

            using (var wrapper = new XmlWriterWrapper())
            {
                wrapper.Open(path);
                var dateAttribute = elementsCreator.GetDateAttribute();
                // The order of these writes defines the document: yml_catalog with a date
                // attribute, then shop holding name, company, url, currencies, categories and
                // offers. The two AddCloseTag calls close shop and then yml_catalog.
                wrapper.AddOpenTagWithAttributes("yml_catalog", new List<XAttribute>{dateAttribute});
                wrapper.AddOpenTagOfElement("shop");
                wrapper.AddElementToFile(elementsCreator.GetShopNameElement());
                wrapper.AddElementToFile(elementsCreator.GetShopCompanyElement());
                wrapper.AddElementToFile(elementsCreator.GetShopUrlElement());
                wrapper.AddElementToFile(elementsCreator.GetCurrenciesElement());
                wrapper.AddElementToFile(elementsCreator.GetCategoriesElement());
                wrapper.AddElementToFile(elementsCreator.GetOffersElement());
                wrapper.AddCloseTag();
                wrapper.AddCloseTag();
            }
        }
    }
}
