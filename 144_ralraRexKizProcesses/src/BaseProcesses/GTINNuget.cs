/*
 * Merges the assembly binding redirects in this assembly's embedded app.config into the
 * application's "<executingAssembly>.config" file. NugetConfigure reads both documents and keys
 * every child of each runtime/assemblyBinding node by the name attribute of that child's first
 * child. It then adds the entries the application lacks and copies attribute values onto the
 * entries it already has. The file is saved only when something was added or a value differed, and
 * the return value says whether that save happened; any exception yields false and nothing is
 * saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using ralraRex.Kiz.Extensions.Bases;
using static ralraRex.Kiz.Extensions.Bases.Kz;


namespace ralraRex.Kiz.Processes.BaseProcesses
{
    public static class GTINNuget
    {
        /// <summary>
        /// Update application.config
        /// </summary>
        /// <param name="x"></param>
        /// <param name="executingAssembly"></param>
        /// <returns></returns>
        public static bool NugetConfigure
            (
            this IExtExpander x,
            string executingAssembly
            )
        {
            // Every failure lands in the catch below and returns false, including a duplicate
            // identity name and a redirect with fewer than two child elements.
            try
            {
                var isChanged = false;
                var kizConfig = GetKizConfig();

                // Without the embedded resource, or without an assemblyBinding in it, there is
                // nothing to merge, so the application file is not read or written.
                if (kizConfig == null)
                {
                    return false;
                }

                var kizRuntime = GetRuntimeNode(kizConfig);

                if (kizRuntime == null)
                {
                    return false;
                }

                var dictKiz = GetDictionaryNodes(kizRuntime.ChildNodes);
                // The config path is the assembly path with ".config" appended; for example,
                // Host.exe gives Host.exe.config.
                var appPath = $@"{executingAssembly}.config";

                if (!File.Exists(appPath))
                {
                    return false;
                }

                var appConfig = new XmlDocument();

                appConfig.Load(appPath);

                XmlNode appRuntime;
                Dictionary<string, XmlNode> dictApp;

                {
                    // An application file with no assemblyBinding gets one. That alone counts as a
                    // change, so the file is saved even if no redirect is added.
                    appRuntime = GetRuntimeNode(appConfig);

                    if (appRuntime == null)
                    {
                        appRuntime = CreateRuntimeNode(appConfig);
                        isChanged = true;
                    }

                    dictApp = GetDictionaryNodes(appRuntime.ChildNodes);
                }

                // Only names from the embedded file are visited, so redirects that exist only in
                // the application file stay as they are.
                foreach (var item in dictKiz)
                {
                    if (!dictApp.ContainsKey(item.Key))
                    {
                        isChanged = true;
                    }

                    // For a newly created node, the attribute copy below finds equal values, so
                    // the change was already recorded by the missing-key test above.
                    var appNode = dictApp.ContainsKey(item.Key)
                                      ? dictApp[item.Key]
                                      : CreateDependentAssemblyXmlNode(appConfig, appRuntime, item.Value, appRuntime.NamespaceURI);

                    var result = CopyXmlAttributes(item.Value, appNode);

                    if (result)
                    {
                        isChanged = true;
                    }
                }

                if (isChanged)
                {
                    appConfig.Save(appPath);
                }

                return isChanged;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the app.config compiled into this assembly as a manifest resource, and returns
        /// null when no resource has that name.
        /// </summary>
        private static XmlDocument GetKizConfig()
        {
            var assembly = Assembly.GetExecutingAssembly();
            var resourceName = $"ralraRex.Kiz.Processes.app.config";

            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream != null)
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        string document = reader.ReadToEnd();
                        XmlDocument doc = new XmlDocument();

                        doc.LoadXml(document);
                        return doc;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Finds the first runtime element anywhere in the document and returns its first child
        /// whose qualified name is exactly assemblyBinding, or null if either is absent.
        /// </summary>
        private static XmlNode GetRuntimeNode(XmlDocument doc)
        {
            XmlNode runtime = doc.SelectSingleNode("//runtime");
            if (runtime == null)
            {
                return null;
            }

            XmlNode assemblyBinding = null;
            foreach (XmlNode node in runtime.ChildNodes)
            {
                if (node.Name == "assemblyBinding")
                {
                    assemblyBinding = node;
                    break;
                }
            }

            return assemblyBinding;
        }

        private static XmlNode CreateRuntimeNode(XmlDocument doc)
        {
            // The new assemblyBinding gets the standard binding namespace, declared by its xmlns
            // attribute, which the redirects created later reuse through NamespaceURI.
            XmlElement runtime = doc.CreateElement("runtime");
            XmlElement assemblyBinding = doc.CreateElement("assemblyBinding", "urn:schemas-microsoft-com:asm.v1");
            XmlAttribute xmlns = doc.CreateAttribute("xmlns");
            xmlns.Value = "urn:schemas-microsoft-com:asm.v1";
            assemblyBinding.SetAttributeNode(xmlns);
            runtime.AppendChild(assemblyBinding);
            XmlNode configuration = doc.SelectSingleNode("//configuration");
            if (configuration != null)
            {
                configuration.AppendChild(runtime);
            }
            return runtime.ChildNodes[0];
        }

        /// <summary>
        /// Keys each child by its assembly identity name; for example,
        /// &lt;dependentAssembly&gt;&lt;assemblyIdentity name="A.B" .../&gt;&lt;bindingRedirect
        /// .../&gt;&lt;/dependentAssembly&gt; is stored under A.B. Children without a named first
        /// child are skipped, and a name seen twice makes Dictionary.Add throw.
        /// </summary>
        private static Dictionary<string, XmlNode> GetDictionaryNodes(XmlNodeList nodes)
        {
            var kizNodes = new Dictionary<string, XmlNode>();

            if (nodes != null)
            {
                foreach (XmlNode node in nodes)
                {
                    string name = GetAssemblyIdentityName(node);

                    if (!string.IsNullOrWhiteSpace(name))
                    {
                        kizNodes.Add(name, node);
                    }
                }
            }

            return kizNodes;
        }

        /// <summary>
        /// Looks only at the first child and its attribute called name, so position decides rather
        /// than the element name.
        /// </summary>
        private static string GetAssemblyIdentityName(XmlNode node)
        {
            node = node.ChildNodes.Count > 0 ? node.ChildNodes[0] : null;

            if (node == null || node.Attributes == null)
            {
                return null;
            }

            foreach (XmlAttribute attribute in node.Attributes)
            {
                if (attribute.Name == "name")
                {
                    return attribute.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds copies of kizNode's element and of its first two children with their attributes,
        /// in the target namespace when one is given, and appends the result to appRuntime. Any
        /// further children of kizNode are not copied.
        /// </summary>
        private static XmlNode CreateDependentAssemblyXmlNode(XmlDocument appDoc, XmlNode appRuntime, XmlNode kizNode, string namespaceUri)
        {
            XmlElement dependent = string.IsNullOrWhiteSpace(namespaceUri)
                                       ? appDoc.CreateElement(kizNode.Name)
                                       : appDoc.CreateElement(kizNode.Name, namespaceUri);
            appRuntime.AppendChild(dependent);
            {
                XmlElement element = string.IsNullOrWhiteSpace(namespaceUri)
                                         ? appDoc.CreateElement(kizNode.ChildNodes[0].Name)
                                         : appDoc.CreateElement(kizNode.ChildNodes[0].Name, namespaceUri);
                CreateXmlAttributes(appDoc, element, kizNode.ChildNodes[0].Attributes);
                dependent.AppendChild(element);
            }
            {
                XmlElement element = string.IsNullOrWhiteSpace(namespaceUri)
                                         ? appDoc.CreateElement(kizNode.ChildNodes[1].Name)
                                         : appDoc.CreateElement(kizNode.ChildNodes[1].Name, namespaceUri);
                CreateXmlAttributes(appDoc, element, kizNode.ChildNodes[1].Attributes);
                dependent.AppendChild(element);
            }
            return dependent;
        }

        /// <summary>
        /// Each attribute is recreated by name and value as a new attribute owned by appDoc,
        /// because an attribute from another document cannot be attached directly.
        /// </summary>
        private static void CreateXmlAttributes(XmlDocument appDoc, XmlNode appNode, XmlAttributeCollection kizAttributes)
        {
            if (kizAttributes == null)
            {
                return;
            }
            var el = (XmlElement) appNode;
            foreach (XmlAttribute attribute in kizAttributes)
            {
                var attr = appDoc.CreateAttribute(attribute.Name);
                attr.Value = attribute.Value;
                el.SetAttributeNode(attr);

            }
        }

        /// <summary>
        /// Matches the two children by position. Both calls run before either result is read, so
        /// the second child is updated even when the first already changed; a short-circuit ||
        /// would skip it.
        /// </summary>
        private static bool CopyXmlAttributes(XmlNode kizNode, XmlNode appNode)
        {
            var res1 = CopyXmlAttributes(kizNode.ChildNodes[0].Attributes, appNode.ChildNodes[0].Attributes);
            var res2 = CopyXmlAttributes(kizNode.ChildNodes[1].Attributes, appNode.ChildNodes[1].Attributes);

            if (res1)
            {
                return true;
            }

            return res2;
        }

        /// <summary>
        /// Overwrites values only for attributes the application node already has, and does not add
        /// an attribute found only in the embedded node. For example, if the embedded newVersion
        /// differs from the application's, the value is replaced and true is returned; equal values
        /// are rewritten but report no change.
        /// </summary>
        private static bool CopyXmlAttributes(XmlAttributeCollection kizAttributes, XmlAttributeCollection appAttributes)
        {
            var isChanged = false;

            foreach (XmlAttribute attribute in kizAttributes)
            {
                foreach (XmlAttribute item in appAttributes)
                {
                    if (item.Name == attribute.Name)
                    {
                        if (item.Value != attribute.Value)
                        {
                            isChanged = true;
                        }

                        item.Value = attribute.Value;
                        break;
                    }
                }
            }

            return isChanged;
        }
    }
}
