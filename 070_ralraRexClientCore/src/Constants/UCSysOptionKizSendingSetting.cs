/*
 * Shows a tree whose nodes carry Guid tags and loads each level on demand. Node contents come from
 * whoever handles the OnRefresh, OnAppend, OnRemove, OnLoad and OnSave events, which fill the
 * event args' Items. Nodes shown with image 0 or 3 are treated as meta nodes and the others as
 * detail nodes. Every node gets a blank placeholder child so it shows an expand glyph until its
 * real children are fetched. Clicking the icon of an already selected meta node appends children,
 * while clicking the icon of a selected detail node removes that node.
 */
namespace ralraRex.Client.Core.Constants
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;


    using System.Windows.Forms;

    using ralraRex.BusinessObjects;


    /// <summary>
    /// KizSendingSetting の UI を表現します。
    /// </summary>
    public class UCSysOptionKizSendingSetting : UserControl, ISysOptionEditor, IUCSysOptionKizSendingSettingView
    {
        /// <summary>
        /// <see cref="SysOptionKizSendingSettingEventHandler"/> のイベントを定義します。
        /// </summary>
        public event SysOptionKizSendingSettingEventHandler OnRefresh;

        /// <summary>
        /// <see cref="SysOptionKizSendingSettingEventHandler"/> のイベントを定義します。
        /// </summary>
        public event SysOptionKizSendingSettingEventHandler OnAppend;

        /// <summary>
        /// <see cref="SysOptionKizSendingSettingEventHandler"/> のイベントを定義します。
        /// </summary>
        public event SysOptionKizSendingSettingEventHandler OnRemove;

        /// <summary>
        /// <see cref="SysOptionKizSendingSettingEventHandler"/> のイベントを定義します。
        /// </summary>
        public event SysOptionKizSendingSettingEventHandler OnLoad;

        /// <summary>
        /// <see cref="SysOptionKizSendingSettingEventHandler"/> のイベントを定義します。
        /// </summary>
        public event SysOptionKizSendingSettingEventHandler OnSave;

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        public UCSysOptionKizSendingSetting()
        {
            this.InitializeComponent();

            // Handlers are attached after InitializeComponent, so the tree and image list already
            // exist when any of them runs.
            this.Load += this.UCSysOptionKizSendingSettingLoad;
            this.treeView.BeforeExpand += this.TreeViewBeforeExpand;
            this.treeView.NodeMouseClick += this.TreeViewNodeMouseClick;
        }

        /// <summary>
        /// Load したときのイベント処理です。
        /// </summary>
        /// <param name="sender"><see cref="object"/> のインスタンスです。</param>
        /// <param name="e"><see cref="EventArgs"/> のインスタンスです。</param>
        private void UCSysOptionKizSendingSettingLoad(object sender, EventArgs e)
        {
            // With no OnRefresh subscriber the tree is left as it is, so subscribers must be
            // attached before the control raises Load.
            if (this.OnRefresh == null)
            {
                return;
            }

            // The root level is rebuilt from scratch each time Load fires.
            this.treeView.Nodes.Clear();

            // Passing Guid.Empty for both ids tells the handler that the root level is wanted.
            var eventArgs = new SysOptionKizSendingSettingEventArgs(Guid.Empty, Guid.Empty);

            this.OnRefresh(eventArgs);

            // Each returned item becomes a root node, and AddNode gives it a placeholder child so
            // it can be expanded.
            foreach (var item in eventArgs.Items)
            {
                AddNode(this.treeView.Nodes, item);
            }
        }

        /// <summary>
        /// OnBeforeExpand したときのイベント処理です。
        /// </summary>
        /// <param name="sender"><see cref="object"/> のインスタンスです。</param>
        /// <param name="e"><see cref="TreeViewCancelEventArgs"/> のインスタンスです。</param>
        private void TreeViewBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // The placeholder node and expands that are not of the Expand action are ignored, as
            // is every expand when no one handles OnRefresh.
            if (this.OnRefresh == null || e.Action != TreeViewAction.Expand || e.Node == null || IsEmptyNode(e.Node))
            {
                return;
            }

            // A top-level node gets Guid.Empty as its parent id.
            var parentId = GetParentId(e.Node);

            var id = GetNodeId(e.Node);

            if (id == Guid.Empty)
            {
                return;
            }

            // Path lists (meta, detail) Guid pairs from the root down to this node, as built by
            // GetPath.
            var eventArgs = new SysOptionKizSendingSettingEventArgs(parentId, id) { Path = GetPath(e.Node) };

            this.OnRefresh(eventArgs);

            // The children are cleared on every expand, so each expand shows a fresh list from the
            // handler rather than a cached one.
            e.Node.Nodes.Clear();

            foreach (var item in eventArgs.Items)
            {
                AddNode(e.Node.Nodes, item);
            }

            // When the handler returns no items, the placeholder is put back so the node can still
            // be expanded again later.
            if (e.Node.Nodes.Count == 0)
            {
                AddEmptyNode(e.Node.Nodes);
            }
        }

        /// <summary>
        /// OnNodeMouseClick したときのイベント処理です。
        /// </summary>
        /// <param name="sender"><see cref="object"/> のインスタンスです。</param>
        /// <param name="e"><see cref="TreeNodeMouseClickEventArgs"/> のインスタンスです。</param>
        private void TreeViewNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only a left click on a node that is already selected counts, so the first click just
            // selects the node and a later click can act on it.
            if (e.Node == null || IsEmptyNode(e.Node) || e.Node.IsSelected == false || e.Button != MouseButtons.Left)
            {
                return;
            }

            // The && tests bind tighter than ||, so the check below reads (meta and no OnAppend)
            // or (detail and no OnRemove).
            var isMeta = IsMetaTree(e.Node);

            if (isMeta && this.OnAppend == null || isMeta == false && this.OnRemove == null)
            {
                return;
            }

            // The action fires only when the click lands on the node's icon, not on its text or on
            // blank space in the row.
            var hitTest = this.treeView.HitTest(e.Location);

            if (hitTest.Location != TreeViewHitTestLocations.Image)
            {
                return;
            }

            // Expanding first raises BeforeExpand, which loads the existing children before the
            // appended ones are merged in.
            if (isMeta)
            {
                e.Node.Expand();
            }

            // A node without a Guid tag, which includes a placeholder, stops here with no event
            // raised.
            var parentId = GetParentId(e.Node);

            var id = GetNodeId(e.Node);

            if (id == Guid.Empty)
            {
                return;
            }

            var eventArgs = new SysOptionKizSendingSettingEventArgs(parentId, id) { Path = GetPath(e.Node) };

            if (isMeta == false)
            {
                // A top-level node has no Parent, so its siblings are the tree's root collection.
                var nodes = e.Node.Parent != null ? e.Node.Parent.Nodes : this.treeView.Nodes;

                var index = e.Node.Index;

                // The node leaves the tree before OnRemove is raised, so the handler receives the
                // ids and path captured above rather than the node itself.
                nodes.Remove(e.Node);

                this.OnRemove(eventArgs);

                // This adds a placeholder only if the removal emptied the collection, which keeps
                // the parent expandable.
                AddEmptyNode(nodes);

                // Selects the sibling that moved into the removed node's index, or the last
                // sibling; see the overload below.
                Select(this.treeView, nodes, index);

                return;
            }

            // The handler puts the newly created items into Items, and AddNode reuses any child
            // that already has the same Guid.
            this.OnAppend(eventArgs);

            TreeNode last = null;

            foreach (var item in eventArgs.Items)
            {
                last = AddNode(e.Node.Nodes, item);
            }

            // After items are added, the leading placeholder is dropped only if at least one real
            // child now sits beside it.
            if (e.Node.Nodes.Count > 1 && IsEmptyNode(e.Node.Nodes[0]))
            {
                e.Node.Nodes.RemoveAt(0);
            }

            // last stays null when nothing was returned, and Select then does nothing.
            Select(this.treeView, last);
        }

        /// <summary>
        /// <see cref="UserControl"/> のインスタンスを取得します。
        /// </summary>
        public UserControl Control
        {
            get
            {
                // The host uses this to place the control; it is the control itself.
                return this;
            }
        }

        /// <summary>
        /// 値を検証します。
        /// </summary>
        /// <returns>Null を返します。</returns>
        public Exception ValidateValues()
        {
            // No validation happens here; null is returned, which means nothing is reported as
            // invalid.
            return null;
        }

        /// <summary>
        /// objectのデータを画面に表示します。
        /// </summary>
        /// <param name="item"><see cref="SYS_OPTION"/> のインスタンスです。</param>
        public void Object2Control(SYS_OPTION item)
        {
            // Loading is handed off entirely to the OnLoad subscriber, and nothing happens when
            // there is none.
            if (this.OnLoad != null)
            {
                this.OnLoad(new SysOptionKizSendingSettingEventArgs(item));
            }
        }

        /// <summary>
        /// 画面のデータをobjectに変換して取得します。
        /// </summary>
        /// <param name="item"><see cref="SYS_OPTION"/> のインスタンスです。</param>
        public void Control2Object(SYS_OPTION item)
        {
            // Saving is likewise handed to OnSave; the tree itself is never written into item
            // here.
            if (this.OnSave != null)
            {
                this.OnSave(new SysOptionKizSendingSettingEventArgs(item));
            }
        }

        /// <summary>
        /// 画面を表示します。
        /// </summary>
        void IUCSysOptionKizSendingSettingView.Show()
        {
            // The explicit interface member forwards to Control.Show, so the view interface can
            // show the control without exposing it.
            this.Show();
        }

        /// <summary>
        /// 引数のオプションアイテムに従いノードを追加します。
        /// </summary>
        /// <param name="nodes"><see cref="TreeNodeCollection"/> のインスタンスです。</param>
        /// <param name="argItem"><see cref="SysOptionKizSendingSettingEventItem"/> のインスタンスです。</param>
        /// <returns><see cref="TreeNode"/> を返します。</returns>
        private static TreeNode AddNode(TreeNodeCollection nodes, SysOptionKizSendingSettingEventItem argItem)
        {
            // An IsOne item replaces all its siblings, so only the item itself remains in that
            // collection.
            if (argItem.IsOne)
            {
                nodes.Clear();
            }

            // Matching on the Guid keeps a repeated id from adding a duplicate node, and the
            // existing node is updated instead.
            var node = FindNode(nodes, argItem.Id);

            if (node == null)
            {
                // Meta items get image 0 with selected image 3, and detail items get 2 with 4;
                // IsMetaTree relies on these indexes.
                node = nodes.Add(argItem.Name, argItem.Name, argItem.IsMetaTree ? 0 : 2, argItem.IsMetaTree ? 3 : 4);
            }

            // A new node gets a placeholder child so it shows an expand glyph, while a node that
            // already has children is left unchanged.
            AddEmptyNode(node.Nodes);

            // The Tag is set after the lookup, so it also refreshes a reused node; every other
            // method reads the node's id from this Tag.
            node.Tag = argItem.Id;

            return node;
        }

        /// <summary>
        /// 引数の guid に従いノードを検索します。
        /// </summary>
        /// <param name="nodes"><see cref="TreeNodeCollection"/> のインスタンスです。</param>
        /// <param name="id">検索文字列です。</param>
        /// <returns><see cref="TreeNode"/> を返します。</returns>
        private static TreeNode FindNode(TreeNodeCollection nodes, Guid id)
        {
            foreach (TreeNode node in nodes)
            {
                // A Tag that is missing or not a Guid becomes Guid.Empty, and Guid.Empty never
                // matches, so looking up an empty id always returns null.
                var guid = node.Tag != null && node.Tag is Guid ? (Guid)node.Tag : Guid.Empty;

                if (guid != Guid.Empty && guid == id)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// 引数のノードからパスを取得します。
        /// </summary>
        /// <param name="node"><see cref="TreeNode"/> のインスタンスです。</param>
        /// <returns><see cref="Tuple"/> を返します。</returns>
        private static IEnumerable<Tuple<Guid, Guid>> GetPath(TreeNode node)
        {
            var pathMiddle = new List<Tuple<Guid, Guid>>();

            // If the start node is meta, a fresh random Guid fills the detail slot, so the start
            // node is paired at once as (its id, random) without waiting for a detail ancestor.
            var middle = IsMetaTree(node) ? Guid.NewGuid() : Guid.Empty;

            var top = Guid.Empty;

            // Walks from the node up to the root, filling the meta slot or the detail slot from
            // each node's Tag.
            do
            {
                var tag = node.Tag != null && node.Tag is Guid ? (Guid)node.Tag : Guid.Empty;

                if (IsMetaTree(node))
                {
                    top = tag;
                }
                else
                {
                    middle = tag;
                }

                // A pair is emitted once both slots are filled, and then both are reset. For
                // detail D2 under meta M1 under detail D1 under meta M0, the result is
                // [(M0,D1),(M1,D2)].
                if (top != Guid.Empty && middle != Guid.Empty)
                {
                    // Inserting at index 0 puts the pairs in root-first order even though the walk
                    // goes upward.
                    pathMiddle.Insert(0, new Tuple<Guid, Guid>(top, middle));

                    top = Guid.Empty;

                    middle = Guid.Empty;
                }

                node = node.Parent;
            }
            while (node != null);

            // A node whose ancestors never fill both slots yields an empty sequence.
            return pathMiddle.ToArray();
        }

        /// <summary>
        /// 引数のノードはマスタか判定します。
        /// </summary>
        /// <param name="node"><see cref="TreeNode"/> のインスタンスです。</param>
        /// <returns>真理値です。</returns>
        private static bool IsMetaTree(TreeNode node)
        {
            // Index 0 is the normal image and 3 the selected image that AddNode gives meta nodes,
            // and a null node counts as not meta.
            return node != null && (node.ImageIndex == 0 || node.ImageIndex == 3);
        }

        /// <summary>
        /// 空白のノードを追加します。
        /// </summary>
        /// <param name="nodes"><see cref="TreeNodeCollection"/> のインスタンスです。</param>
        /// <returns><see cref="TreeNode"/> を返します。</returns>
        private static TreeNode AddEmptyNode(TreeNodeCollection nodes)
        {
            // The placeholder is added only to an empty collection, so it is never doubled; null
            // is returned when nothing was added.
            if (nodes.Count > 0)
            {
                return null;
            }

            // The placeholder has no text, no key and image ILI空白, and IsEmptyNode recognises it
            // by exactly that pairing.
            return nodes.Add(null, null, ILI空白, ILI空白);
        }

        /// <summary>
        /// 引数のノードは空白を判定します。
        /// </summary>
        /// <param name="node"><see cref="TreeNode"/> のインスタンスです。</param>
        /// <returns>真理値です。</returns>
        private static bool IsEmptyNode(TreeNode node)
        {
            // A real node with blank text is not a placeholder, because its image index is never
            // ILI空白.
            return string.IsNullOrWhiteSpace(node.Text) && node.ImageIndex == ILI空白;
        }

        /// <summary>
        /// 引数のノードから guid を取得します。
        /// </summary>
        /// <param name="node"><see cref="TreeNode"/> のインスタンスです。</param>
        /// <returns><see cref="Guid"/> を返します。</returns>
        private static Guid GetNodeId(TreeNode node)
        {
            // Placeholders and nodes not tagged by AddNode give Guid.Empty, and callers treat that
            // as "do nothing".
            if (node.Tag == null || node.Tag is Guid == false)
            {
                return Guid.Empty;
            }

            return (Guid)node.Tag;
        }

        /// <summary>
        /// 引数のノードから親ノードの guid を取得します。
        /// </summary>
        /// <param name="node"><see cref="TreeNode"/> のインスタンスです。</param>
        /// <returns><see cref="Guid"/> を返します。</returns>
        private static Guid GetParentId(TreeNode node)
        {
            // Root nodes and nodes under a parent without a Guid tag give Guid.Empty.
            if (node.Parent == null || node.Parent.Tag == null || node.Parent.Tag is Guid == false)
            {
                return Guid.Empty;
            }

            return (Guid)node.Parent.Tag;
        }

        /// <summary>
        /// 引数のノードを選択します。
        /// </summary>
        /// <param name="tree"><see cref="TreeView"/> のインスタンスです。</param>
        /// <param name="nodes"><see cref="TreeNodeCollection"/> のインスタンスです。</param>
        /// <param name="index">選択するノードの場所です。</param>
        private static void Select(TreeView tree, TreeNodeCollection nodes, int index)
        {
            // Example: after removing index 2 from three siblings, two are left and index 2 is out
            // of range, so the fallback below picks index 1.
            var node = index >= 0 && index < nodes.Count ? nodes[index] : null;

            // When the collection is empty, node stays null and the call below does nothing.
            node = node ?? (nodes.Count > 0 ? nodes[nodes.Count - 1] : null);

            Select(tree, node);
        }

        /// <summary>
        /// 引数のノードを選択します。
        /// </summary>
        /// <param name="tree"><see cref="TreeView"/> のインスタンスです。</param>
        /// <param name="node"><see cref="TreeNode"/> のインスタンスです。</param>
        private static void Select(TreeView tree, TreeNode node)
        {
            if (node == null)
            {
                return;
            }

            // A one-shot WinForms Timer delays the selection by 333 ms, so it happens on a later
            // message-loop tick rather than inside the click handler that is still running.
            var timer = new Timer { Interval = 333 };

            // The timer stops and disposes itself on its first tick, so each call selects the node
            // only once.
            timer.Tick += (x, y) =>
            {
                timer.Stop();

                timer.Dispose();

                node.EnsureVisible();

                tree.SelectedNode = node;
            };

            timer.Start();
        }

        /// <summary>
        /// 破棄します。
        /// </summary>
        /// <param name="disposing">破棄中か判定します。</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components, including the image list created with this container, are
            // released here, and only when disposing is true.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// コンポーネントを初期化します。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();

            var resources = new ComponentResourceManager(typeof(UCSysOptionKizSendingSetting));

            this.treeView = new TreeView();
            this.imageList = new ImageList(this.components);

            SuspendLayout();

            // treeView
            this.treeView.Dock = DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.ImageIndex = ILIフォルダ閉;
            this.treeView.ImageList = this.imageList;
            this.treeView.Location = new Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = ILIフォルダ閉;
            this.treeView.Size = new Size(300, 400);
            this.treeView.TabIndex = 0;

            // imageList
            this.imageList.ImageStream = GetImageListStreamer();
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(ILIフォルダ閉, "FolderClose.ico");
            this.imageList.Images.SetKeyName(ILIフォルダ開, "FolderOpen.ico");
            this.imageList.Images.SetKeyName(ILI明細, "Grid.ico");
            this.imageList.Images.SetKeyName(ILI明細追加, "add.ico");
            this.imageList.Images.SetKeyName(ILI明細削除, "remove.ico");

            // UCSysOptionKizSendingSetting
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.treeView);
            this.Name = "UCSysOptionKizSendingSetting";
            this.Size = new Size(800, 500);

            ResumeLayout(false);
        }

        /// <summary>
        /// 画像一覧を取得します。
        /// </summary>
        /// <returns><see cref="ImageListStreamer"/> のインスタンスです。</returns>
        private static ImageListStreamer GetImageListStreamer()
        {
            // The image list is built by deserializing the ImageListStreamer from the embedded
            // base64 text below.
            var serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

            var data = Convert.FromBase64String(ImageListImageStreamBase64);

            var stream = new System.IO.MemoryStream(data);

            var imageList = (ImageListStreamer)serializer.Deserialize(stream);

            return imageList;
        }

        /// <summary>
        /// These are indexes into imageList. AddNode, IsMetaTree and the placeholder logic all use
        /// these values, so changing one means changing the images to match.
        /// </summary>
        private const int ILIフォルダ閉 = 0;
        private const int ILIフォルダ開 = 1;
        private const int ILI明細 = 2;
        private const int ILI明細追加 = 3;
        private const int ILI明細削除 = 4;
        /// <summary>
        /// The placeholder image index has no key name set in InitializeComponent, which names only
        /// indexes 0 to 4.
        /// </summary>
        private const int ILI空白 = 5;
        private IContainer components;
        private ImageList imageList;
        private TreeView treeView;

        /// <summary>
        /// This is the serialized image stream read by GetImageListStreamer and assigned to
        /// imageList.ImageStream.
        /// </summary>
        private static readonly string ImageListImageStreamBase64 = @"
        AAEAAAD/////AQAAAAAAAAAMAgAAAFdTeXN0ZW0uV2luZG93cy5Gb3JtcywgVmVyc2lvbj0yLjAuMC4w
        LCBDdWx0dXJlPW5ldXRyYWwsIFB1YmxpY0tleVRva2VuPWI3N2E1YzU2MTkzNGUwODkFAQAAACZTeXN0
        ZW0uV2luZG93cy5Gb3Jtcy5JbWFnZUxpc3RTdHJlYW1lcgEAAAAERGF0YQcCAgAAAAkDAAAADwMAAADI
        CgAAAk1TRnQBSQFMAgEBBgEAAQgBAAEIAQABEAEAARABAAT/AQkBAAj/AUIBTQE2AQQGAAE2AQQCAAEo
        AwABQAMAASADAAEBAQABCAYAAQgYAAGAAgABgAMAAoABAAGAAwABgAEAAYABAAKAAgADwAEAAcAB3AHA
        AQAB8AHKAaYBAAEzBQABMwEAATMBAAEzAQACMwIAAxYBAAMcAQADIgEAAykBAANVAQADTQEAA0IBAAM5
        AQABgAF8Af8BAAJQAf8BAAGTAQAB1gEAAf8B7AHMAQABxgHWAe8BAAHWAucBAAGQAakBrQIAAf8BMwMA
        AWYDAAGZAwABzAIAATMDAAIzAgABMwFmAgABMwGZAgABMwHMAgABMwH/AgABZgMAAWYBMwIAAmYCAAFm
        AZkCAAFmAcwCAAFmAf8CAAGZAwABmQEzAgABmQFmAgACmQIAAZkBzAIAAZkB/wIAAcwDAAHMATMCAAHM
        AWYCAAHMAZkCAALMAgABzAH/AgAB/wFmAgAB/wGZAgAB/wHMAQABMwH/AgAB/wEAATMBAAEzAQABZgEA
        ATMBAAGZAQABMwEAAcwBAAEzAQAB/wEAAf8BMwIAAzMBAAIzAWYBAAIzAZkBAAIzAcwBAAIzAf8BAAEz
        AWYCAAEzAWYBMwEAATMCZgEAATMBZgGZAQABMwFmAcwBAAEzAWYB/wEAATMBmQIAATMBmQEzAQABMwGZ
        AWYBAAEzApkBAAEzAZkBzAEAATMBmQH/AQABMwHMAgABMwHMATMBAAEzAcwBZgEAATMBzAGZAQABMwLM
        AQABMwHMAf8BAAEzAf8BMwEAATMB/wFmAQABMwH/AZkBAAEzAf8BzAEAATMC/wEAAWYDAAFmAQABMwEA
        AWYBAAFmAQABZgEAAZkBAAFmAQABzAEAAWYBAAH/AQABZgEzAgABZgIzAQABZgEzAWYBAAFmATMBmQEA
        AWYBMwHMAQABZgEzAf8BAAJmAgACZgEzAQADZgEAAmYBmQEAAmYBzAEAAWYBmQIAAWYBmQEzAQABZgGZ
        AWYBAAFmApkBAAFmAZkBzAEAAWYBmQH/AQABZgHMAgABZgHMATMBAAFmAcwBmQEAAWYCzAEAAWYBzAH/
        AQABZgH/AgABZgH/ATMBAAFmAf8BmQEAAWYB/wHMAQABzAEAAf8BAAH/AQABzAEAApkCAAGZATMBmQEA
        AZkBAAGZAQABmQEAAcwBAAGZAwABmQIzAQABmQEAAWYBAAGZATMBzAEAAZkBAAH/AQABmQFmAgABmQFm
        ATMBAAGZATMBZgEAAZkBZgGZAQABmQFmAcwBAAGZATMB/wEAApkBMwEAApkBZgEAA5kBAAKZAcwBAAKZ
        Af8BAAGZAcwCAAGZAcwBMwEAAWYBzAFmAQABmQHMAZkBAAGZAswBAAGZAcwB/wEAAZkB/wIAAZkB/wEz
        AQABmQHMAWYBAAGZAf8BmQEAAZkB/wHMAQABmQL/AQABzAMAAZkBAAEzAQABzAEAAWYBAAHMAQABmQEA
        AcwBAAHMAQABmQEzAgABzAIzAQABzAEzAWYBAAHMATMBmQEAAcwBMwHMAQABzAEzAf8BAAHMAWYCAAHM
        AWYBMwEAAZkCZgEAAcwBZgGZAQABzAFmAcwBAAGZAWYB/wEAAcwBmQIAAcwBmQEzAQABzAGZAWYBAAHM
        ApkBAAHMAZkBzAEAAcwBmQH/AQACzAIAAswBMwEAAswBZgEAAswBmQEAA8wBAALMAf8BAAHMAf8CAAHM
        Af8BMwEAAZkB/wFmAQABzAH/AZkBAAHMAf8BzAEAAcwC/wEAAcwBAAEzAQAB/wEAAWYBAAH/AQABmQEA
        AcwBMwIAAf8CMwEAAf8BMwFmAQAB/wEzAZkBAAH/ATMBzAEAAf8BMwH/AQAB/wFmAgAB/wFmATMBAAHM
        AmYBAAH/AWYBmQEAAf8BZgHMAQABzAFmAf8BAAH/AZkCAAH/AZkBMwEAAf8BmQFmAQAB/wKZAQAB/wGZ
        AcwBAAH/AZkB/wEAAf8BzAIAAf8BzAEzAQAB/wHMAWYBAAH/AcwBmQEAAf8CzAEAAf8BzAH/AQAC/wEz
        AQABzAH/AWYBAAL/AZkBAAL/AcwBAAJmAf8BAAFmAf8BZgEAAWYC/wEAAf8CZgEAAf8BZgH/AQAC/wFm
        AQABIQEAAaUBAANfAQADdwEAA4YBAAOWAQADywEAA7IBAAPXAQAD3QEAA+MBAAPqAQAD8QEAA/gBAAHw
        AfsB/wEAAaQCoAEAA4ADAAH/AgAB/wMAAv8BAAH/AwAB/wEAAf8BAAL/AgAD//8AggABbwJMBEYIJQFv
        MAAITQFHBiYBJTAACk0BRwQmASUwAAxNAUcCJgElMAABdQtNA0cBb/8ApgAB8QQCAfE6AAEHBC0BBwYA
        ATANeQMADDACAA7sBwABCAIuAi0BBwYAATABwwGaAaABmgGgAZoBoAGaAaADmgF5AwABMAH/AZoBoAGa
        AaAEmgF5ATACAAHsAQcLAAHsBwABCAJVAi4BBwYAATABwwOgAZoBoAGaAaABmgGgApoBeQIAATAB/wKg
        AZoBoAGaAaADmgF5AQABMAEAAewBBwsAAewHAAEIBFUBCAYAATABwwagAZoBoAGaAaABmgF5AgABMAH/
        BaABmgGgApoBMAEAATABAAHsAQcBAATsAQAE7AEAAewCAAHzBAgBlwRVAXIDCAEHAfEBAAEwAcMFoAGa
        AaABmgGgAZoBoAF5AQABMAH/BKABmgKgAZoBoAF5AQACeQEAAewBBwsAAewCAAZWCFUBLgECAQABMAHD
        CKABmgGgAZoBeQEAATAB/wagAZoBoAGaAXkBAAJ5AQAB7AEHAQAE7AEABOwBAAHsAgABVgHkBlYHVQEu
        AQABMAHDB6ABmgGgAZoBoAF5AQAMMAF5AaABeQEAAewBBwsAAewCAAFWAn0B5AZWBVUBLgEAATABwwqg
        AZoBeQIAATAB/wugAXkBAAHsAQcBAATsAQAE7AEAAewCAAFWBH0B5AZWA1UBLgEAATALwwGgAXkCAAEw
        Af8HoAT/AXkBAAHsAQcLAAHsAgAB8wQIAZgBfQHkAlYBeAQIARsBAAEwB3kGMAIAATAB/wWgAf8GMAEA
        AewBBwzsBwABCAN9AeQBCAcAATAB9ALDAqABMAkAATAF/wEwBwAB7AEHAQQB/AEEAfwBBAH8AQQEAAHs
        BwABCAR9AQgIAAUwCwAFMAgAAewMBwHsBwABwgR9AQglAA/sBgABwgR9AQg6AAHzAVwCfQFbAfMFAAFC
        AU0BPgcAAT4DAAEoAwABQAMAASADAAEBAQABAQYAAQEWAAP/AQAE/wQABP8EAAT/BAAE/wQABP8EAAT/
        BgAC/wYAAv8GAAL/BgAC/wYAAv8EAAT/BAAE/wQABP8EAAT/BAAE/wQABv8B+AEfAcABAAHgAgABAQH4
        AR8BgAEAAcACAAEBAfgBHwGAAQABwAEAAT8B+QH4AR8BgAEAAYABAAE/AfkB+AEfAYABAAGAAQABIQEJ
        AgABgAMAAT8B+QIAAYADAAEhAQkCAAGAAwABPwH5AgABgAEAAYABAAEhAQkCAAGAAQABgAEAAT8B+QIA
        AYABAQGAAQEBAAEBAfgBHwHAAT8BwAF/AQABUQH4AR8B4AF/AeAB/wEAAQEB+AEfBP8BAAEBAfgBHwb/
        AfgBHws=";
    }
}
