using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Request.Calculation.Client
{
    /// <summary>
    /// Параметры расчёта заявки. ToXml пишет каждый параметр узлом PARAM с его классом (CLASS_NAME),
    /// так они хранятся в поле PARAMETERS расчёта; MakeDbXml даёт процедуре расчёта параметры,
    /// работающие в запросе к базе.
    /// </summary>
    public class RequestCalculationParams
    {
        private readonly List<IRequestParam> parameters = new List<IRequestParam>();

        public List<IRequestParam> Parameters
        {
            get { return parameters; }
        }

        public XmlDocument ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "PARAMETERS");
            foreach (IRequestParam param in parameters)
            {
                XmlNode node = Utils.AddNode(root, "PARAM");
                Utils.AddNode(node, "CLASS_NAME", param.ClassName);
                param.ToXml(node);
            }
            return doc;
        }

        /// <summary>
        /// Reads the parameters ToXml wrote (PARAMETERS/PARAM with CLASS_NAME): each is created by its
        /// class name and reads its own nodes. With skipPeriods the periods parameter (PeriodsParams)
        /// is left out: the caller gives its own periods. A class name of no parameter is skipped.
        /// </summary>
        public void FromXml(XmlDocument doc, bool skipPeriods)
        {
            parameters.Clear();
            foreach (XmlNode node in doc.SelectNodes("/PARAMETERS/PARAM"))
            {
                XmlNode classNode = node.SelectSingleNode("CLASS_NAME");
                if (classNode == null)
                    continue;
                string className = classNode.InnerText;
                if (skipPeriods && className == typeof(PeriodsParams).Name)
                    continue;
                Type type = typeof(IRequestParam).Assembly.GetType(typeof(IRequestParam).Namespace + "." + className);
                if (type == null || !typeof(IRequestParam).IsAssignableFrom(type))
                    continue;
                IRequestParam param = (IRequestParam)Activator.CreateInstance(type);
                param.FromXml(node);
                parameters.Add(param);
            }
        }

        /// <summary>
        /// The parameters that work in the database query (ParamType Db) for the calculation
        /// procedure, each written into the XML root as it writes itself.
        /// </summary>
        public XmlDocument MakeDbXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            foreach (IRequestParam param in parameters)
            {
                if (param.ParamType == RequestParameterType.Db)
                    param.ToXml(root);
            }
            return doc;
        }
    }
}
