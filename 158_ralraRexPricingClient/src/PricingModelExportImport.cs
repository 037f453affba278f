/*
 * Moves one pricing model between the database and an XML file, in either direction. Export loads
 * the model and all its dependent lists in one business-layer call, stamps fresh GUIDs on the
 * exported records, and writes a tree in which child nodes carry their parent's GUID, so links can
 * be followed without database keys. Conditions and their parameters are written under the scale
 * or schema they belong to by the shared AddConditions helper, and every parameter is also listed
 * once at the end. Import passes the loaded document to the business layer, optionally lets the
 * user replace existing models with the new one, and then recompiles the new model's calculation
 * schemas.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Server;
using System.Windows.Forms;
using System.Data;
using ralraRex.Pricing.Compilation;

namespace ralraRex.Pricing.Client
{
    public class PricingModelExportImport
    {
        /// <summary>
        /// The work runs inside the constructor, so creating the object performs the export or
        /// import at once. An export request with a null modelId does nothing, and any other action
        /// type falls through without effect.
        /// </summary>
        public PricingModelExportImport(EActionType actionType, string fileName, long? modelId)
        {
            switch (actionType)
            {
                case EActionType.ExportXML:
                    if (modelId.HasValue) ExportXml(fileName, modelId.Value);
                    break;
                case EActionType.ImportXML:
                    ImportXml(fileName);
                    break;
            }
        }

        public void ExportXml(string fileName, long modelId)
        {
            PRICING_PRICING_MODEL_BL modelBll = new PRICING_PRICING_MODEL_BL();
            
            List<PRICING_PRICING_MODEL> modelList;
            List<PRICING_ADPRICE_SCALE> adpriceScaleList;
            List<PRICING_ADPRICE_SCALE_TYPE> adpriceScaleTypeList;
            List<PRICING_CONDITION> conditionList;
            List<PRICING_CONDITION_PARAM> conditionParamList;
            List<PRICING_EXTREME_ADPRICE_SCHEMA> extremeAdpriceSchemaList;
            List<PRICING_EXTREME_ADPRICE_SCHEMA_TYPE> extremeAdpriceSchemaTypeList;
            List<PRICING_MIN_ADPRICE_SCHEMA> minAdpriceSchemaList;
            List<PRICING_MIN_ADPRICE_SCHEMA_TYPE> minAdpriceSchemaTypeList;
            List<PRICING_PRICE_CALC_ENTRY_FORMULA> priceCalcEntryFormulaList;
            List<PRICING_PRICE_CALC_SCHEMA> priceCalcSchemaList;
            List<PRICING_PRICE_CALC_SCHEMA_TYPE> priceCalcSchemaTypeList;
            List<PRICING_ROUND_SCALE> roundScaleList;
            List<PRICING_ROUND_SCHEMA> roundSchemaList;

            // One call fills all fourteen lists. The loops below link records to their parents
            // only by comparing these database IDs in memory and never query again.
            modelBll.LoadFull(modelId, out modelList, out adpriceScaleList, out adpriceScaleTypeList, out conditionList,
                              out conditionParamList, out extremeAdpriceSchemaList, out extremeAdpriceSchemaTypeList,
                              out minAdpriceSchemaList, out minAdpriceSchemaTypeList, out priceCalcEntryFormulaList,
                              out priceCalcSchemaList, out priceCalcSchemaTypeList, out roundScaleList, out roundSchemaList);

            PRICING_PRICING_MODEL model = null;
            // Exactly one model must come back. Zero rows or several rows both leave model null,
            // and the export ends with an exception before any file is written.
            if (modelList.Count == 1) { 
                model = modelList[0];
            }
            if (model == null) { 
                throw new Exception("Не найдена модель");
            }

            // Parameter GUIDs are set before any node is built because a parameter can be written
            // twice: inside each condition that uses it, and again in the closing CONDITION_PARAMS
            // list. Both copies must carry the same value.
            foreach (PRICING_CONDITION_PARAM parameter in conditionParamList)
            {
                parameter.ID_PRICING_CONDITION_PARAM_GLOBAL = Guid.NewGuid();
            }

            XmlNode calcSchemaParentNode;
            Predicate<PRICING_CONDITION> predicate;

            XmlDocument document = new XmlDocument();
            XmlNode modelNode = Utils.AddNode(document, "MODEL", "");

            model.ToXml(modelNode);
            // The model's GUID is new on every export, so exporting the same model twice gives two
            // files with different identifiers.
            Utils.AddNode(modelNode, "ID_PRICING_PRICING_MODEL_GLOBAL", Guid.NewGuid());

            // Each scale type gets its GUID before its scales are visited, because every scale
            // node records that GUID as its parent reference.
            foreach (PRICING_ADPRICE_SCALE_TYPE type in adpriceScaleTypeList)
            {
                XmlNode scaleTypeNode = Utils.AddNode(modelNode, "ADPRICE_SCALE_TYPE", "");
                type.ID_PRICING_ADPRICE_SCALE_TYPE_GLOBAL = Guid.NewGuid();
                Utils.AddNode(modelNode, "ID_PRICING_ADPRICE_SCALE_TYPE_GLOBAL", type.ID_PRICING_ADPRICE_SCALE_TYPE_GLOBAL);

                type.ToXml(scaleTypeNode);

                // Scales are matched to the current type by a full scan of the list. A scale whose
                // type ID matches none of the loaded types is never written.
                foreach (PRICING_ADPRICE_SCALE scale in adpriceScaleList)
                {
                    if (scale.ID_PRICING_ADPRICE_SCALE_TYPE != type.ID_PRICING_ADPRICE_SCALE_TYPE) {
                        continue;
                    }

                    predicate = null;

                    XmlNode scaleNode = Utils.AddNode(scaleTypeNode, "ADPRICE_SCALE", "");
                    scale.ID_PRICING_ADPRICE_SCALE_GLOBAL = Guid.NewGuid();
                    Utils.AddNode(scaleNode, "ID_PRICING_ADPRICE_SCALE_TYPE_GLOBAL", type.ID_PRICING_ADPRICE_SCALE_TYPE_GLOBAL);

                    scale.ToXml(scaleNode);

                    // The lambda captures this iteration's scale, and AddConditions runs it at
                    // once. Each call therefore filters conditions by the scale just written.
                    AddConditions(conditionList, conditionParamList,
                                  predicate ?? (condition => condition.ID_PRICING_ADPRICE_SCALE == scale.ID_PRICING_ADPRICE_SCALE),
                                  scaleNode, "ID_PRICING_ADPRICE_SCALE_GLOBAL", scale.ID_PRICING_ADPRICE_SCALE_GLOBAL);
                }
            }

            // Round schemas follow the same two-level pattern: the schema gets its GUID, then each
            // of its round scales is written with that GUID and with its conditions.
            foreach (PRICING_ROUND_SCHEMA schema in roundSchemaList)
            {
                XmlNode schemaNode = Utils.AddNode(modelNode, "ROUND_SCHEMA", "");
                schema.ID_PRICING_ROUND_SCHEMA_GLOBAL = Guid.NewGuid();
                Utils.AddNode(modelNode, "ID_PRICING_ROUND_SCHEMA_GLOBAL", schema.ID_PRICING_ROUND_SCHEMA_GLOBAL);

                schema.ToXml(schemaNode);

                foreach (PRICING_ROUND_SCALE scale in roundScaleList)
                {
                    if (scale.ID_PRICING_ROUND_SCHEMA != schema.ID_PRICING_ROUND_SCHEMA) {
                        continue;
                    }

                    predicate = null;

                    XmlNode scaleNode = Utils.AddNode(schemaNode, "ROUND_SCALE", "");
                    Utils.AddNode(scaleNode, "ID_PRICING_ROUND_SCHEMA_GLOBAL", schema.ID_PRICING_ROUND_SCHEMA_GLOBAL);
                    // The scale's own GUID is set after its parent reference node, but still
                    // before AddConditions writes it into each of the scale's conditions.
                    scale.ID_PRICING_ROUND_SCALE_GLOBAL = Guid.NewGuid();

                    scale.ToXml(scaleNode);

                    AddConditions(conditionList, conditionParamList,
                                  predicate ?? (condition => condition.ID_PRICING_ROUND_SCALE == scale.ID_PRICING_ROUND_SCALE),
                                  scaleNode, "ID_PRICING_ROUND_SCALE_GLOBAL", scale.ID_PRICING_ROUND_SCALE_GLOBAL);
                }
            }

            // Extreme price schema types repeat the pattern: type GUID first, then each matching
            // schema with the type's GUID and the schema's conditions.
            foreach (PRICING_EXTREME_ADPRICE_SCHEMA_TYPE type in extremeAdpriceSchemaTypeList)
            {
                XmlNode typeNode = Utils.AddNode(modelNode, "EXTREME_ADPRICE_SCHEMA_TYPE", "");
                type.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_GLOBAL = Guid.NewGuid();
                Utils.AddNode(modelNode, "ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_GLOBAL", type.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_GLOBAL);

                type.ToXml(typeNode);

                foreach (PRICING_EXTREME_ADPRICE_SCHEMA schema in extremeAdpriceSchemaList)
                {
                    if (schema.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE != type.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE) {
                        continue;
                    }

                    predicate = null;

                    XmlNode schemaNode = Utils.AddNode(typeNode, "EXTREME_ADPRICE_SCHEMA", "");
                    schema.ID_PRICING_EXTREME_ADPRICE_SCHEMA_GLOBAL = Guid.NewGuid();
                    Utils.AddNode(schemaNode, "ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_GLOBAL", type.ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE_GLOBAL);

                    schema.ToXml(schemaNode);

                    AddConditions(conditionList, conditionParamList,
                                  predicate ??
                                  (condition =>
                                   condition.ID_PRICING_EXTREME_ADPRICE_SCHEMA ==
                                   schema.ID_PRICING_EXTREME_ADPRICE_SCHEMA), schemaNode,
                                  "ID_PRICING_EXTREME_ADPRICE_SCHEMA_GLOBAL",
                                  schema.ID_PRICING_EXTREME_ADPRICE_SCHEMA_GLOBAL);
                }
            }

            // Minimum price schema types use the same type, schema and conditions nesting as the
            // extreme ones above.
            foreach (PRICING_MIN_ADPRICE_SCHEMA_TYPE type in minAdpriceSchemaTypeList)
            {
                XmlNode typeNode = Utils.AddNode(modelNode, "MIN_ADPRICE_SCHEMA_TYPE", "");
                type.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE_GLOBAL = Guid.NewGuid();
                Utils.AddNode(modelNode, "ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE_GLOBAL", type.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE_GLOBAL);

                type.ToXml(typeNode);

                foreach (PRICING_MIN_ADPRICE_SCHEMA schema in minAdpriceSchemaList)
                {
                    if (schema.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE != type.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE) {
                        continue;
                    }

                    predicate = null;

                    XmlNode schemaNode = Utils.AddNode(typeNode, "MIN_ADPRICE_SCHEMA", "");
                    schema.ID_PRICING_MIN_ADPRICE_SCHEMA_GLOBAL = Guid.NewGuid();
                    Utils.AddNode(schemaNode, "ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE_GLOBAL", type.ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE_GLOBAL);

                    schema.ToXml(schemaNode);

                    AddConditions(conditionList, conditionParamList,
                                  predicate ??
                                  (condition => condition.ID_PRICING_MIN_ADPRICE_SCHEMA == schema.ID_PRICING_MIN_ADPRICE_SCHEMA),
                                  schemaNode, "ID_PRICING_MIN_ADPRICE_SCHEMA_GLOBAL", schema.ID_PRICING_MIN_ADPRICE_SCHEMA_GLOBAL);
                }
            }

            // Calculation schema types add a third level: type, then schema, then the schema's
            // entry formulas and conditions.
            foreach (PRICING_PRICE_CALC_SCHEMA_TYPE type in priceCalcSchemaTypeList)
            {
                calcSchemaParentNode = Utils.AddNode(modelNode, "CALC_SCHEMA_TYPE", "");
                type.ID_PRICING_PRICE_CALC_SCHEMA_TYPE_GLOBAL = Guid.NewGuid();
                Utils.AddNode(modelNode, "ID_PRICING_PRICE_CALC_SCHEMA_TYPE_GLOBAL", type.ID_PRICING_PRICE_CALC_SCHEMA_TYPE_GLOBAL);

                type.ToXml(calcSchemaParentNode);

                foreach (PRICING_PRICE_CALC_SCHEMA calcSchema in priceCalcSchemaList)
                {
                    if (calcSchema.ID_PRICING_PRICE_CALC_SCHEMA_TYPE != type.ID_PRICING_PRICE_CALC_SCHEMA_TYPE) {
                        continue;
                    }

                    predicate = null;

                    XmlNode schemaNode = Utils.AddNode(calcSchemaParentNode, "CALC_SCHEMA", "");
                    calcSchema.ID_PRICING_PRICE_CALC_SCHEMA_GLOBAL = Guid.NewGuid();
                    Utils.AddNode(schemaNode, "ID_PRICING_PRICE_CALC_SCHEMA_TYPE_GLOBAL", type.ID_PRICING_PRICE_CALC_SCHEMA_TYPE_GLOBAL);

                    calcSchema.ToXml(schemaNode);
                    // When this schema is its type's default, the schema's export GUID is added to
                    // the type node. This lets the default be identified in the file by GUID
                    // rather than by database key.
                    if (type.ID_PRICING_PRICE_CALC_SCHEMA_DEFAULT == calcSchema.ID_PRICING_PRICE_CALC_SCHEMA)
                    {
                        Utils.AddNode(calcSchemaParentNode, "ID_CALC_SCHEMA_DEFAULT_GLOBAL", calcSchema.ID_PRICING_PRICE_CALC_SCHEMA_GLOBAL);
                    }

                    // All formulas are scanned for each schema. Formulas get no GUIDs of their own
                    // and refer to their schema only through its GUID.
                    foreach (PRICING_PRICE_CALC_ENTRY_FORMULA entryFormula in priceCalcEntryFormulaList)
                    {
                        if (entryFormula.ID_PRICING_PRICE_CALC_SCHEMA == calcSchema.ID_PRICING_PRICE_CALC_SCHEMA)
                        {
                            XmlNode entryFormulaNode = Utils.AddNode(schemaNode, "CALC_FORMULA", "");
                            Utils.AddNode(entryFormulaNode, "ID_PRICING_PRICE_CALC_SCHEMA_GLOBAL", calcSchema.ID_PRICING_PRICE_CALC_SCHEMA_GLOBAL);

                            entryFormula.ToXml(entryFormulaNode);
                        }
                    }

                    AddConditions(conditionList, conditionParamList,
                                  predicate ??
                                  (condition => condition.ID_PRICING_PRICE_CALC_SCHEMA == calcSchema.ID_PRICING_PRICE_CALC_SCHEMA),
                                  schemaNode, "ID_PRICING_PRICE_CALC_SCHEMA_GLOBAL", calcSchema.ID_PRICING_PRICE_CALC_SCHEMA_GLOBAL);
                }
            }

            // Every loaded parameter is written here once more, including any that no condition
            // above referenced.
            XmlNode parametersParentNode = Utils.AddNode(modelNode, "CONDITION_PARAMS", "");
            foreach (PRICING_CONDITION_PARAM conditionParam in conditionParamList)
            {
                XmlNode conditionParamNode = Utils.AddNode(parametersParentNode, "CONDITION_PARAM", "");
                Utils.AddNode(conditionParamNode, "ID_PRICING_CONDITION_PARAM_GLOBAL", conditionParam.ID_PRICING_CONDITION_PARAM_GLOBAL);

                conditionParam.ToXml(conditionParamNode);
            }

            // The file is saved only after the whole tree is built. An exception anywhere above
            // leaves the target file untouched.
            document.Save(fileName);
        }

        /// <summary>
        /// Writes under conditionParentNode each condition the predicate accepts and tags it with
        /// the parent's GUID under the element named by globalFieldName. It then nests each
        /// parameter whose ID equals the condition's parameter ID. For example, a predicate testing
        /// ID_PRICING_ROUND_SCALE == 7 writes only round scale 7's conditions, each carrying that
        /// scale's GUID. Both lists are scanned in full on every call, so the cost grows with the
        /// number of conditions times the number of parameters.
        /// </summary>
        private void AddConditions(List<PRICING_CONDITION> conditionList, List<PRICING_CONDITION_PARAM> conditionParamList, Predicate<PRICING_CONDITION> predicate, XmlNode conditionParentNode, string globalFieldName, Guid global)
        {
            XmlNode conditionNode;
            XmlNode conditionParamNode;

            foreach (PRICING_CONDITION condition in conditionList)
            {
                if (!predicate(condition)) { 
                    continue;
                }

                conditionNode = Utils.AddNode(conditionParentNode, "CONDITION", "");
                Utils.AddNode(conditionNode, globalFieldName, global);

                condition.ToXml(conditionNode);

                // The whole parameter list is searched. Every entry with a matching ID is nested,
                // and a condition with no match is written without a parameter.
                foreach (PRICING_CONDITION_PARAM conditionParam in conditionParamList)
                {
                    if (condition.ID_PRICING_CONDITION_PARAM != conditionParam.ID_PRICING_CONDITION_PARAM) {
                        continue;
                    }

                    conditionParamNode = Utils.AddNode(conditionNode, "CONDITION_PARAM", "");
                    Utils.AddNode(conditionNode, "ID_PRICING_CONDITION_PARAM_GLOBAL", conditionParam.ID_PRICING_CONDITION_PARAM_GLOBAL);

                    conditionParam.ToXml(conditionParamNode);
                }
            }
        }

        public void ImportXml(string fileName)
        {
            XmlDocument document = new XmlDocument();
            // Load throws on a missing or malformed file before the business layer is reached.
            document.Load(fileName);

            PRICING_PRICING_MODEL_BL bll = new PRICING_PRICING_MODEL_BL();
            
            DataSet dataSet = bll.ImportModel(document);

            // The business-layer result is used only in one shape: a single table with one row and
            // one long column holding the new model's ID. Any other shape ends the import
            // silently, with no prompt and no recompilation.
            if (dataSet.Tables.Count != 1 || 
                dataSet.Tables[0].Rows.Count != 1 ||
                dataSet.Tables[0].Columns.Count != 1 ||
                dataSet.Tables[0].Columns[0].DataType != typeof (long))
            {
                return;
            }

            long modelId = (long) dataSet.Tables[0].Rows[0][0];

            // The prompt offers to replace existing pricing models with the one just imported. No
            // is the default button, and answering No goes straight to recompilation.
            if (MessageBox.Show(String.Concat
                    ("Есть возможность сделать свертку моделей ценообразования,",
                     "\r\nзаменив существующие модели на ту,",
                     "\r\nкоторая была только что импортирована.",
                     "\r\nПродолжить?"),
                "Предложение", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The list starts empty. If the user closes the management dialog without OK,
                // PricingModelReplace still runs, with no models selected.
                List<PricingModelDescription> pricingModelDescriptionList = new List<PricingModelDescription>();
                
                using (PricingModelManagementForm managementForm = new PricingModelManagementForm())
                {
                    // Init receives the new model's ID before the dialog is shown, so the form
                    // opens already tied to that model.
                    managementForm.Init(modelId);

                    if (managementForm.ShowDialog() == DialogResult.OK)
                    {
                        pricingModelDescriptionList = managementForm.SelectedModels;
                    }
                }
                bll.PricingModelReplace(modelId, pricingModelDescriptionList);
            }

            // Recompilation runs whether or not models were replaced. The cached view of the new
            // model supplies its calculation schemas, and each one is compiled and updated by its
            // ID.
            CachedPricing cachedPricing = new CachedPricing(modelId);

            foreach (PRICING_PRICE_CALC_SCHEMA schema in cachedPricing.CALC_SCHEMA_LIST)
            {
                CachedPricingSchemaCompiler.CompileAndUpdate(schema.ID_PRICING_PRICE_CALC_SCHEMA);
            }
        }
    }
}
