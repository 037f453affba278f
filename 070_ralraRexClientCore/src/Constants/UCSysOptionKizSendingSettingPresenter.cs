/*
 * Backs a Kiz sending settings view: the constructor subscribes to the view's load, save, append,
 * remove and refresh events, and every handler works on static state shared by all presenter
 * instances. OnLoad should run before the others, since it records the option text that GetSetting
 * parses; without it Setting is an empty default. GetNames serializes that Setting, and GetTree
 * fills Entities as it builds the node hierarchy. Append and Refresh resolve ids through Entities,
 * create a creator or loader from a type name stored on the tree node, and pass the presenter to
 * it. OnSave writes the edited Setting back as XML.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ralraRex.Client.Core.Constants
{
    public class UCSysOptionKizSendingSettingPresenter
    {
        private readonly IUCSysOptionKizSendingSettingView _view;

        /// <summary>
        /// One-slot holder shared by every instance; ClearCache nulls the slot, and GetTree and
        /// ToCache add the id-to-object entries that Append and Refresh look up.
        /// </summary>
        private static readonly Dictionary<Guid, object>[] EntitiesHolder = new Dictionary<Guid, object>[1];

        public static Dictionary<Guid, object> Entities
        {
            get
            {
                return GTINUtils.Get(Kz.One, EntitiesHolder, () => new Dictionary<Guid, object>());
            }
        }

        private static readonly Dictionary<Guid, string>[] NamesHolder = new Dictionary<Guid, string>[1];

        private static Dictionary<Guid, string> Names
        {
            get
            {
                return GTINUtils.Get(Kz.One, NamesHolder, GetNames);
            }
        }

        private static readonly KizSendingSetting[] SettingHolder = new KizSendingSetting[1];

        private static KizSendingSetting Setting
        {
            get
            {
                return GTINUtils.Get(Kz.One, SettingHolder, GetSetting);
            }
        }

        private static readonly KizSendingSettingTree[] TreeHolder = new KizSendingSettingTree[1];

        private static KizSendingSettingTree Tree
        {
            get
            {
                return GTINUtils.Get(Kz.One, TreeHolder, GetTree);
            }
        }

        /// <summary>
        /// Option text the current holders were built from; OnLoad compares against it to decide
        /// whether to clear them.
        /// </summary>
        private static string _sysOptionValue = null;

        private static readonly KizSendingSettingRepository Repository = new KizSendingSettingRepository();

        /// <summary>
        /// Handlers are never detached, so the view's events keep this presenter reachable for as
        /// long as the view lives.
        /// </summary>
        public UCSysOptionKizSendingSettingPresenter(IUCSysOptionKizSendingSettingView view)
        {
            _view = view;
            _view.OnLoad += OnLoad;
            _view.OnSave += OnSave;
            _view.OnAppend += OnAppend;
            _view.OnRemove += OnRemove;
            _view.OnRefresh += OnRefresh;
        }

        private static void ClearCache()
        {
            EntitiesHolder[0] = null;
            NamesHolder[0] = null;
            SettingHolder[0] = null;
            TreeHolder[0] = null;
            _sysOptionValue = null;
        }

        private void OnLoad(SysOptionKizSendingSettingEventArgs e)
        {
            var sysOptionValue = e.SysOption.VALUE;
            // On first load _sysOptionValue is null, so any non-null VALUE clears the holders. A
            // later load with the same text keeps them, while different text clears all four so
            // Setting is reparsed.
            if (_sysOptionValue != sysOptionValue)
            {
                ClearCache();
                _sysOptionValue = sysOptionValue;
            }
            // Reading Names here builds it from the current Setting; only settings whose Id has a
            // name are renamed, and the rest keep their Name.
            Setting.GetAll().Where(x => Names.ContainsKey(x.Id)).Foreach(x => x.Name = Names[x.Id]);
        }

        private void OnSave(SysOptionKizSendingSettingEventArgs e)
        {
            var value = Kz.Xml<ClearXml>.AsString(Setting);
            // VALUE is assigned only when the serialized text differs, so an unchanged setting
            // leaves it as it was.
            if (e.SysOption.VALUE != value)
            {
                e.SysOption.VALUE = value;
            }
        }

        private void OnRemove(SysOptionKizSendingSettingEventArgs e)
        {
            if (e.Path is null)
            {
                return;
            }

            // Item1 is the object at the end of the path and Item2 the list it was reached
            // through; removal happens only when both were found.
            var result = FindItemAndList(e.Path);

            if (!(result.Item1 is null) && !(result.Item2 is null))
            {
                result.Item2.Remove(result.Item1);
            }
        }

        private void OnAppend(SysOptionKizSendingSettingEventArgs e)
        {
            // Append is an iterator, so nothing runs here; the creator is built and called when
            // the view enumerates e.Items, and enumerating twice runs it twice. Type-loading
            // errors surface at that point too.
            e.Items = Append(e);
        }

        private IEnumerable<SysOptionKizSendingSettingEventItem> Append(SysOptionKizSendingSettingEventArgs e)
        {
            if (e.Id != Guid.Empty)
            {
                // Entities holds only ids added by GetTree or ToCache, so an id not yet seen gives
                // null and nothing is yielded.
                var entity = Entities.ContainsKey(e.Id) ? Entities[e.Id] : null;
                var parent = Entities.ContainsKey(e.ParentId) ? Entities[e.ParentId] : null;
                if (entity is KizSendingSettingTree treeItem)
                {
                    // NEW holds a type name resolved at runtime; the node and its parent, which
                    // may be null, go to the creator.
                    var creater = CreateInstance<IKizSendingSettingCreator>(treeItem.NEW);
                    foreach (var item in creater.Create(entity, parent, e.Path, this))
                    {
                        yield return item;
                    }
                }
            }
        }

        private void OnRefresh(SysOptionKizSendingSettingEventArgs e)
        {
            e.Items = Refresh(e);
        }

        private IEnumerable<SysOptionKizSendingSettingEventItem> Refresh(SysOptionKizSendingSettingEventArgs e)
        {
            if (e.Id != Guid.Empty)
            {
                var parent = Entities.ContainsKey(e.ParentId) ? Entities[e.ParentId] : null;
                var entity = Entities.ContainsKey(e.Id) ? Entities[e.Id] : null;
                if (entity is KizSendingSettingTree treeItem)
                {
                    // LIST names the loader type; as with Append, this runs lazily when e.Items is
                    // enumerated.
                    var loader = CreateInstance<IKizSendingSettingLoader>(treeItem.LIST);
                    foreach (var item in loader.Load(entity, parent, e.Path, this))
                    {
                        yield return item;
                    }
                }
                // For a setting entity under a tree node, this offers the node's child nodes,
                // skipping any child that holds an entity whose Id appears as Item2 of some path
                // step. For example, a step with Item2 = A hides a child whose Entities contain an
                // item with Id A.
                if (parent is KizSendingSettingTree treeParent && entity is KizSendingSettingBase)
                {
                    foreach (var item in treeParent.Items)
                    {
                        if (e.Path.Any(x => item.Entities.Any(y => y.Id == x.Item2))) continue;
                        yield return new SysOptionKizSendingSettingEventItem(true, item.GUID, item.NAME);
                    }
                }
                // Stops here so that a non-empty id never also receives the top-level list below.
                yield break;
            }
            // An empty id asks for the top level, the synthetic root's children. Reading Tree here
            // is also what first fills Entities with tree nodes.
            foreach (var item in Tree.Items)
            {
                yield return new SysOptionKizSendingSettingEventItem(true, item.GUID, item.NAME);
            }
        }

        public void Run()
        {
            _view.Show();
        }

        private static KizSendingSetting GetSetting()
        {
            try
            {
                // Blank option text yields a fresh default. A parse failure also falls back to a
                // default, which the next save then writes in place of the stored text.
                var setting = string.IsNullOrWhiteSpace(_sysOptionValue) ?
                    new KizSendingSetting() : Kz.Xml.Read<KizSendingSetting>(_sysOptionValue);
                return setting;
            }
            catch
            {
                return new KizSendingSetting();
            }
        }

        private static KizSendingSettingTree GetTree()
        {
            // Rows arrive flat with string Id and ParentId. A child links to its parent only if
            // the parent row came earlier, since the lookup sees the dictionary as filled so far;
            // a child seen first still lands in Entities but not in the hierarchy.
            var query = Repository.TreeList();
            var tree = new Dictionary<string, KizSendingSettingTree>();
            // Synthetic root with an empty GUID and name; rows with a blank ParentId become its
            // children.
            var rootNode = new KizSendingSettingTree() { GUID = Guid.Empty, NAME = "" };
            foreach (var item in query)
            {
                var treeItem = item.Entity as KizSendingSettingTree;
                if (!(treeItem is null))
                {
                    if (string.IsNullOrWhiteSpace(item.ParentId))
                    {
                        rootNode.Items.Add(treeItem);
                    }
                    if (!Entities.ContainsKey(treeItem.GUID))
                    {
                        Entities.Add(treeItem.GUID, treeItem);
                    }
                    // With duplicate Ids the first node keeps the key, so later children attach to
                    // it.
                    if (!string.IsNullOrWhiteSpace(item.Id) && !tree.ContainsKey(item.Id))
                    {
                        tree.Add(item.Id, treeItem);
                    }
                    if (!string.IsNullOrWhiteSpace(item.ParentId) && tree.ContainsKey(item.ParentId))
                    {
                        tree[item.ParentId].Items.Add(treeItem);
                    }
                }
                // Setting rows are not nodes themselves; they attach to their parent node's
                // Entities, which Refresh checks against the path.
                if (item.Entity is KizSendingSettingBase settingItem)
                {
                    if (!string.IsNullOrWhiteSpace(item.ParentId) && tree.ContainsKey(item.ParentId))
                    {
                        tree[item.ParentId].Entities.Add(settingItem);
                    }
                }
            }
            return rootNode;
        }

        private static Dictionary<Guid, string> GetNames()
        {
            // Names are looked up by sending the current Setting as XML to the repository, so they
            // depend on Setting having been built from the loaded option text.
            var xml = Kz.Xml<ClearXml>.AsString(Setting);
            var query = Repository.NameList(xml);
            var names = new Dictionary<Guid, string>();
            foreach (var item in query)
            {
                // If the query returns an Id twice, the first name is kept.
                if (item.Entity is KizSendingSettingBase entity
                    && !names.ContainsKey(entity.Id))
                {
                    names.Add(entity.Id, entity.Name);
                }
            }
            return names;
        }

        public static UCSysOptionKizSendingSetting RunUCSysOptionKizSendingSetting()
        {
            // The control is hidden before the presenter wires its events, and Run then calls
            // Show. The returned control keeps the presenter alive through those subscriptions.
            var control = new UCSysOptionKizSendingSetting();
            control.Hide();
            var presenter = new UCSysOptionKizSendingSettingPresenter(control);
            presenter.Run();
            return control;
        }

        public static bool AddItem<T>(IList<T> items, T item) where T : KizSendingSettingBase
        {
            // Rejects an item whose Id is already present: adding Id A to a list that holds A
            // returns false and leaves the list unchanged.
            var success = items.All(x => x.Id != item.Id);
            if (success)
            {
                items.Add(item);
            }
            return success;
        }

        public static Tuple<object, IList> FindItemAndList(IEnumerable<Tuple<Guid, Guid>> path)
        {
            if (path is null)
            {
                // A null path gives both parts null; an empty path gives Setting with a null list.
                return new Tuple<object, IList>(null, null);
            }
            var root = Setting as object;
            var tree = Tree;
            IList list = null;
            // Each step hands the current object and the step's two GUIDs to the current node's
            // FindEntity. That call returns the next object and, through out parameters, the next
            // node and the list that held the object, so after the loop they describe the last
            // step.
            foreach (var item in path)
            {
                root = tree.FindEntity(root, item.Item1, item.Item2, out tree, out list);
            }
            return new Tuple<object, IList>(root, list);
        }

        public static void ToCache(object entity, Guid id, string name)
        {
            // Existing entries win: a second call with the same id changes neither the entity nor
            // the name.
            if (!Entities.ContainsKey(id))
            {
                Entities.Add(id, entity);
            }
            if (!Names.ContainsKey(id))
            {
                Names.Add(id, name);
            }
        }

        private static T CreateInstance<T>(string typeName)
        {
            // Unqualified names resolve as Type.GetType does. An unknown name throws, the type
            // needs a public parameterless constructor, and a type not implementing T fails the
            // cast.
            return (T)Activator.CreateInstance(Type.GetType(
                typeName, throwOnError: true, ignoreCase: true));
        }
    }
}
