/*
 * Shows the connected database's schema as a tree that fills in lazily, and offers a context menu
 * of actions on table and view nodes. RefreshNode rebuilds the top levels from the Database
 * context and puts a reload placeholder under each folder. _treeView_BeforeExpand replaces that
 * placeholder with real child nodes the first time a folder opens. Every node carries an
 * ObjectTreeData in its Tag, and the menu handlers read catalog, schema and name from the selected
 * node's tag. With these they ask the context's script generator for SQL, open grid or definition
 * forms through the parent MainForm, or export rows to a file. Database must be assigned and the
 * control must sit directly in a MainForm before RefreshNode or any handler runs, because both are
 * used without checks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Text;

namespace Oratorio
{
    /// <summary>
    /// データベース構造をツリー形式でユーザーに提示するコントロールです。
    /// </summary>
    /// <remarks>
    /// 接続先データベースのスーマ構造をツリーによって、ユーザーに提示します。
    /// 並びに操作メニューも提供します。
    /// </remarks>
    public class ObjectTreeControl : System.Windows.Forms.UserControl
    {
        #region Designer

        /// <summary>
        /// The context menu strip is created with this container, so disposing the container in
        /// Dispose also releases the menu.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _titleLabel;
        private System.Windows.Forms.TreeView _treeView;
        private System.Windows.Forms.ContextMenuStrip _contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _openMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _editSubMenu;
        private System.Windows.Forms.ToolStripMenuItem _selectMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _createSubMenu;
        private System.Windows.Forms.ToolStripMenuItem _copyNameMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _selectAsteriskMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _selectWhereMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _newRecordMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem _updateScriptMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _deleteScriptMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem _exportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _propertyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _insertScriptMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _dropScriptMenuItem;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose; on the finalizer path
            // managed objects are left alone, as the dispose pattern requires.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// コントロールの構成要素を初期化します。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._titleLabel = new System.Windows.Forms.Label();
            this._treeView = new System.Windows.Forms.TreeView();
            this._contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._newRecordMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._copyNameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._editSubMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._selectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._selectAsteriskMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._selectWhereMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._updateScriptMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._deleteScriptMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._createSubMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this._propertyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._insertScriptMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._dropScriptMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // _titleLabel
            //
            this._titleLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this._titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._titleLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this._titleLabel.Location = new System.Drawing.Point(0, 0);
            this._titleLabel.Name = "_titleLabel";
            this._titleLabel.Size = new System.Drawing.Size(150, 12);
            this._titleLabel.TabIndex = 0;
            this._titleLabel.Text = "Object Tree";
            //
            // _treeView
            //
            this._treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._treeView.HideSelection = false;
            this._treeView.Location = new System.Drawing.Point(0, 12);
            this._treeView.Name = "_treeView";
            this._treeView.Size = new System.Drawing.Size(150, 273);
            this._treeView.TabIndex = 1;
            this._treeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this._treeView_NodeMouseDoubleClick);
            this._treeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this._treeView_BeforeExpand);
            this._treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this._treeView_NodeMouseClick);
            //
            // _contextMenuStrip
            //
            this._contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this._openMenuItem,
                this._newRecordMenuItem,
                this.toolStripSeparator2,
                this._copyNameMenuItem,
                this._editSubMenu,
                this._exportMenuItem,
                this.toolStripSeparator4,
                this._propertyMenuItem});
            this._contextMenuStrip.Name = "_contextMenuStrip";
            this._contextMenuStrip.Size = new System.Drawing.Size(166, 170);
            //
            // _openMenuItem
            //
            this._openMenuItem.Name = "_openMenuItem";
            this._openMenuItem.Size = new System.Drawing.Size(165, 22);
            this._openMenuItem.Text = "Open Grid(&O)";
            this._openMenuItem.Click += new System.EventHandler(this._openMenuItem_Click);
            //
            // _newRecordMenuItem
            //
            this._newRecordMenuItem.Name = "_newRecordMenuItem";
            this._newRecordMenuItem.Size = new System.Drawing.Size(165, 22);
            this._newRecordMenuItem.Text = "New Record(&N)";
            this._newRecordMenuItem.Click += new System.EventHandler(this._newRecordMenuItem_Click);
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(162, 6);
            //
            // _copyNameMenuItem
            //
            this._copyNameMenuItem.Name = "_copyNameMenuItem";
            this._copyNameMenuItem.Size = new System.Drawing.Size(165, 22);
            this._copyNameMenuItem.Text = "Copy Name(&C)";
            this._copyNameMenuItem.Click += new System.EventHandler(this._copyNameMenuItem_Click);
            //
            // _editSubMenu
            //
            this._editSubMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this._selectMenuItem,
                this._selectAsteriskMenuItem,
                this._selectWhereMenuItem,
                this.toolStripSeparator3,
                this._insertScriptMenuItem,
                this._updateScriptMenuItem,
                this._deleteScriptMenuItem,
                this.toolStripSeparator1,
                this._createSubMenu,
                this._dropScriptMenuItem});
            this._editSubMenu.Name = "_editSubMenu";
            this._editSubMenu.Size = new System.Drawing.Size(165, 22);
            this._editSubMenu.Text = "Edit Script(&S)";
            //
            // _selectMenuItem
            //
            this._selectMenuItem.Name = "_selectMenuItem";
            this._selectMenuItem.Size = new System.Drawing.Size(190, 22);
            this._selectMenuItem.Text = "SELECT(&S)";
            this._selectMenuItem.Click += new System.EventHandler(this._selectMenuItem_Click);
            //
            // _selectAsteriskMenuItem
            //
            this._selectAsteriskMenuItem.Name = "_selectAsteriskMenuItem";
            this._selectAsteriskMenuItem.Size = new System.Drawing.Size(190, 22);
            this._selectAsteriskMenuItem.Text = "SELECT*(&A)";
            this._selectAsteriskMenuItem.Click += new System.EventHandler(this._selectAsteriskMenuItem_Click);
            //
            // _selectWhereMenuItem
            //
            this._selectWhereMenuItem.Name = "_selectWhereMenuItem";
            this._selectWhereMenuItem.Size = new System.Drawing.Size(190, 22);
            this._selectWhereMenuItem.Text = "SELECT WHERE(&W)";
            this._selectWhereMenuItem.Click += new System.EventHandler(this._selectWhereMenuItem_Click);
            //
            // toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(187, 6);
            //
            // _updateScriptMenuItem
            //
            this._updateScriptMenuItem.Name = "_updateScriptMenuItem";
            this._updateScriptMenuItem.Size = new System.Drawing.Size(190, 22);
            this._updateScriptMenuItem.Text = "UPDATE(&U)";
            this._updateScriptMenuItem.Click += new System.EventHandler(this._updateScriptMenuItem_Click);
            //
            // _deleteScriptMenuItem
            //
            this._deleteScriptMenuItem.Name = "_deleteScriptMenuItem";
            this._deleteScriptMenuItem.Size = new System.Drawing.Size(190, 22);
            this._deleteScriptMenuItem.Text = "DELETE(&D)";
            this._deleteScriptMenuItem.Click += new System.EventHandler(this._deleteScriptMenuItem_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(187, 6);
            //
            // _createSubMenu
            //
            this._createSubMenu.Name = "_createSubMenu";
            this._createSubMenu.Size = new System.Drawing.Size(190, 22);
            this._createSubMenu.Text = "CREATE(&C)";
            this._createSubMenu.Click += new System.EventHandler(this._createSubMenu_Click);
            //
            // _exportMenuItem
            //
            this._exportMenuItem.Name = "_exportMenuItem";
            this._exportMenuItem.Size = new System.Drawing.Size(165, 22);
            this._exportMenuItem.Text = "Export(&E)...";
            this._exportMenuItem.Click += new System.EventHandler(this._exportMenuItem_Click);
            //
            // toolStripSeparator4
            //
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(162, 6);
            //
            // _propertyMenuItem
            //
            this._propertyMenuItem.Name = "_propertyMenuItem";
            this._propertyMenuItem.Size = new System.Drawing.Size(165, 22);
            this._propertyMenuItem.Text = "Property(&P)";
            this._propertyMenuItem.Click += new System.EventHandler(this._propertyMenuItem_Click);
            //
            // _insertScriptMenuItem
            //
            this._insertScriptMenuItem.Name = "_insertScriptMenuItem";
            this._insertScriptMenuItem.Size = new System.Drawing.Size(190, 22);
            this._insertScriptMenuItem.Text = "INSERT(&I)";
            this._insertScriptMenuItem.Click += new System.EventHandler(this._insertScriptMenuItem_Click);
            //
            // _dropScriptMenuItem
            //
            this._dropScriptMenuItem.Name = "_dropScriptMenuItem";
            this._dropScriptMenuItem.Size = new System.Drawing.Size(190, 22);
            this._dropScriptMenuItem.Text = "DROP(&D)";
            this._dropScriptMenuItem.Click += new System.EventHandler(this._dropScriptMenuItem_Click);
            //
            // ObjectTreeControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._treeView);
            this.Controls.Add(this._titleLabel);
            this.Name = "ObjectTreeControl";
            this.Size = new System.Drawing.Size(150, 285);
            this.Load += new System.EventHandler(this.ObjectTreeControl_Load);
            this._contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Connection context shared by tree building, script generation and export; nothing here
        /// checks it for null, so it must be set before RefreshNode or any node expansion.
        /// </summary>
        private DatabaseContext _database;

        /// <summary>
        /// 操作対象のデーターベースコンテキストを取得または設定します。
        /// </summary>
        public DatabaseContext Database
        {
            get { return this._database; }
            set { this._database = value; }
        }

        /// <summary>
        /// コントロール内のツリービューを取得します。
        /// </summary>
        public System.Windows.Forms.TreeView TreeView
        {
            get { return this._treeView; }
        }

        /// <summary>
        /// <see cref="ObjectTreeControl"/> クラスのインスタンスを初期化します。
        /// </summary>
        public ObjectTreeControl() { this.InitializeComponent(); }

        /// <summary>
        /// オブジェクトツリーコントロールの親である<see cref="MainForm"/>を取得します。
        /// </summary>
        public MainForm MainForm { get { return (MainForm)this.Parent; } }

        /// <summary>
        /// <see cref="ObjectTreeControl"/> オブジェクトのロード時のイベントにおけるハンドラです。
        /// </summary>
        /// <param name="sender">イベントを発行したオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void ObjectTreeControl_Load(object sender, System.EventArgs e)
        {
            // Images are added in a fixed order, and their positions are the ImageIndex values
            // used later: 0 unknown, 1 database, 2 through 6 folder. Reordering these adds changes
            // the icons chosen in RefreshNode and BeforeExpand.
            System.Windows.Forms.TreeView objectTreeView = this._treeView;
            objectTreeView.ImageList = new System.Windows.Forms.ImageList();
            objectTreeView.ImageList.Images.Add(Properties.Resources.ObjectUnknown);
            objectTreeView.ImageList.Images.Add(Properties.Resources.ObjectDatabase);
            objectTreeView.ImageList.Images.Add(Properties.Resources.ObjectFolder);
            objectTreeView.ImageList.Images.Add(Properties.Resources.ObjectFolder);
            objectTreeView.ImageList.Images.Add(Properties.Resources.ObjectFolder);
            objectTreeView.ImageList.Images.Add(Properties.Resources.ObjectFolder);
            objectTreeView.ImageList.Images.Add(Properties.Resources.ObjectFolder);

            // This runs after InitializeComponent, so the designer captions are already set when
            // the top-level menu items and this type's full name are handed to the resource
            // loader.
            ProgramUtility.LoadMenuStringsFromResource(this._contextMenuStrip.Items, this.GetType().FullName);
        }

        /// <summary>
        /// <see cref="ObjectTreeControl"/> のツリー要素を再読み込みします。
        /// </summary>
        /// <remarks>
        /// ルート要素にに対するツリー要素を再作製しますので、すべてのツリーが更新されます。
        /// </remarks>
        public void RefreshNode()
        {
            System.Windows.Forms.TreeView treeView = this.TreeView;

            // Start and success lines go to the main form's script log; if building fails part
            // way, the success line is not written.
            this.MainForm.OutputScriptLogLine("-- #Update object tree...", System.Drawing.Color.Blue);

            // Discards the whole tree, including lists already loaded, and rebuilds only the root
            // and its three folders; deeper levels load again on expansion.
            treeView.Nodes.Clear();

            //Root Node
            System.Windows.Forms.TreeNode rootNode = new System.Windows.Forms.TreeNode("Database [" + this._database.CurrentCatalogName + "]");
            // The root text shows the current catalog, so a catalog named sales gives "Database
            // [sales]". Image 1 is the database icon. The DATABASE tag makes BeforeExpand skip
            // this node, because its children are built here.
            rootNode.SelectedImageIndex = rootNode.ImageIndex = 1;
            rootNode.Tag = new ObjectTreeData(ObjectTreeData.NodeTypes.DATABASE);
            treeView.Nodes.Add(rootNode);
            //Tables
            System.Windows.Forms.TreeNode tablesNode = new System.Windows.Forms.TreeNode("Tables");
            // Tables and Views under the root are bound to the connection's current catalog and
            // schema; the same folder types under each schema node later get that schema instead.
            ObjectTreeData td = new ObjectTreeData(ObjectTreeData.NodeTypes.TABLE_LIST);
            td.Catalog = this._database.CurrentCatalogName;
            td.Schema = this._database.CurrentSchemaName;
            tablesNode.Tag  = td;
            tablesNode.SelectedImageIndex = tablesNode.ImageIndex = 3;
            // The placeholder child gives the folder an expand button and marks it as not yet
            // loaded; BeforeExpand swaps it for the real list on first expansion.
            tablesNode.Nodes.Add (ObjectTreeData.CreateReloadNode());
            rootNode.Nodes.Add(tablesNode);
            //Views
            System.Windows.Forms.TreeNode viewsNode = new System.Windows.Forms.TreeNode("Views");
            ObjectTreeData vd = new ObjectTreeData(ObjectTreeData.NodeTypes.VIEW_LIST);
            vd.Catalog = this._database.CurrentCatalogName;
            vd.Schema = this._database.CurrentSchemaName;
            viewsNode.Tag = vd;
            viewsNode.SelectedImageIndex = viewsNode.ImageIndex = 4;
            viewsNode.Nodes.Add(ObjectTreeData.CreateReloadNode());
            rootNode.Nodes.Add(viewsNode);
            //Schema
            System.Windows.Forms.TreeNode schemasNode = new System.Windows.Forms.TreeNode("Schemas");
            // The schema list node gets no catalog or schema, since BeforeExpand asks the context
            // itself for the schema names.
            ObjectTreeData sd = new ObjectTreeData(ObjectTreeData.NodeTypes.SCHEMA_LIST);
            schemasNode.Tag = sd;
            schemasNode.Nodes.Add(ObjectTreeData.CreateReloadNode());
            schemasNode.SelectedImageIndex = schemasNode.ImageIndex = 3;
            rootNode.Nodes.Add(schemasNode);

            rootNode.Expand();
            // Expanding the Tables folder fires BeforeExpand, so the current schema's tables are
            // queried during the refresh itself, while Views and Schemas stay unloaded until
            // opened.
            tablesNode.Expand();

            // The selection moves to the root because nodes selected before the Clear no longer
            // exist.
            treeView.SelectedNode = rootNode;

            this.MainForm.OutputScriptLogLine("-- #Update object tree success.", System.Drawing.Color.Blue);
        }

        /// <summary>
        /// <see cref="ObjectTreeControl"/> のツリー要素が展開する直前のイベントにおけるハンドラです。
        /// </summary>
        /// <param name="sender">イベントを発行したオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void _treeView_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            System.Windows.Forms.TreeNode node = e.Node;
            // The tag is cast directly, so any node that can be expanded must carry an
            // ObjectTreeData tag or this throws.
            ObjectTreeData nodeData = (ObjectTreeData)node.Tag;
            // The root's children are built in RefreshNode, so there is nothing to load for it
            // here.
            if (nodeData.Type == ObjectTreeData.NodeTypes.DATABASE) return; //Nothing chidren node

            if (nodeData.Type == ObjectTreeData.NodeTypes.TABLE_LIST) {
                //Load table list
                System.Windows.Forms.TreeNodeCollection childNodes = node.Nodes;
                // The list loads only when the sole child is the placeholder. Once it is replaced,
                // later expansions reuse the loaded nodes and don't show tables added since, until
                // RefreshNode rebuilds the tree. A schema with zero tables leaves the folder
                // empty, so that folder is not queried again either.
                if (childNodes.Count == 1 && ObjectTreeData.IsReloadNode(childNodes[0])) {
                    string catalog = nodeData.Catalog;
                    string schema = nodeData.Schema; 

                    // The query runs before the Clear, so an exception from it leaves the
                    // placeholder in place and the folder stays marked as unloaded.
                    string[] tableNames = this._database.GetTableList(catalog, schema);
                    childNodes.Clear();
                    foreach (string tableName in tableNames) {
                        //Table node
                        System.Windows.Forms.TreeNode tableNode = new System.Windows.Forms.TreeNode(tableName);
                        // Table nodes set no image index, so they take the tree's default image.
                        // Their tags copy catalog and schema from the folder, so a table under
                        // schema other is later scripted, opened and exported as other's table.
                        ObjectTreeData nd = new ObjectTreeData(ObjectTreeData.NodeTypes.TABLE);
                        nd.Catalog = catalog;
                        nd.Schema = nodeData.Schema;
                        nd.Name = tableName;
                        tableNode.Tag = nd;

                        childNodes.Add(tableNode);
                    }
                }
            } else if (nodeData.Type == ObjectTreeData.NodeTypes.VIEW_LIST) {
                //Load view list
                System.Windows.Forms.TreeNodeCollection childNodes = node.Nodes;
                // Same lazy load as the table branch, but using GetViewList; view nodes get VIEW
                // tags, which the double-click and the context menu handle the same way as tables.
                if (childNodes.Count == 1 && ObjectTreeData.IsReloadNode(childNodes[0])) {
                    string catalog = nodeData.Catalog;
                    string schema = nodeData.Schema; 
                    
                    string[] viewNames = this._database.GetViewList(catalog, schema);
                    childNodes.Clear();
                    foreach (string viewName in viewNames) {
                        //View node
                        System.Windows.Forms.TreeNode viewNode = new System.Windows.Forms.TreeNode(viewName);
                        ObjectTreeData nd = new ObjectTreeData(ObjectTreeData.NodeTypes.VIEW);
                        nd.Catalog = catalog;
                        nd.Schema = nodeData.Schema;
                        nd.Name = viewName;
                        viewNode.Tag = nd;

                        childNodes.Add(viewNode);
                    }
                }
            } else if (nodeData.Type == ObjectTreeData.NodeTypes.SCHEMA_LIST) {
                //Load schema list
                System.Windows.Forms.TreeNodeCollection childNodes = node.Nodes;
                if (childNodes.Count == 1 && ObjectTreeData.IsReloadNode(childNodes[0])) {
                    string[] schemaNames = null;
                    try {
                        // Unlike the table and view branches, failures here are shown to the user
                        // and the expansion is cancelled. The placeholder is kept, so the next
                        // expansion retries the query.
                        schemaNames = this._database.GetSchemaList();
                    } catch (DatabaseContextException ex) {
                        ProgramUtility.ShowError(ex);
                        e.Cancel = true;
                        return;
                    } catch (NotSupportedException ex) {
                        ProgramUtility.ShowError(ex);
                        e.Cancel = true;
                        return;
                    }

                    childNodes.Clear();
                    // Each schema becomes a node with its own Tables and Views folders, each bound
                    // to that schema and the current catalog and each holding a placeholder. This
                    // gives a Schemas, name, Tables, table chain that loads one level per
                    // expansion.
                    foreach (string schemaName in schemaNames) {
                        System.Windows.Forms.TreeNode schemaNode = new System.Windows.Forms.TreeNode(schemaName);
                        ObjectTreeData sd = new ObjectTreeData(ObjectTreeData.NodeTypes.SCHEMA);
                        sd.Catalog = this._database.CurrentCatalogName;
                        sd.Schema = schemaName;
                        schemaNode.Tag = sd;
                        // Image 2 is used for schema nodes; their Tables and Views folders use 3
                        // and 4, matching the folders under the root.
                        schemaNode.ImageIndex = 2;
                        schemaNode.SelectedImageIndex = schemaNode.ImageIndex;
                        childNodes.Add(schemaNode);

                        System.Windows.Forms.TreeNode tablesNode = new System.Windows.Forms.TreeNode("Tables");
                        ObjectTreeData td = new ObjectTreeData(ObjectTreeData.NodeTypes.TABLE_LIST);
                        td.Catalog = this._database.CurrentCatalogName;
                        td.Schema = schemaName;
                        tablesNode.ImageIndex = 3;
                        tablesNode.SelectedImageIndex = tablesNode.ImageIndex; 
                        tablesNode.Tag = td;
                        tablesNode.Nodes.Add(ObjectTreeData.CreateReloadNode());
                        schemaNode.Nodes.Add(tablesNode);

                        System.Windows.Forms.TreeNode viewsNode = new System.Windows.Forms.TreeNode("Views");
                        ObjectTreeData vd = new ObjectTreeData(ObjectTreeData.NodeTypes.VIEW_LIST);
                        vd.Catalog = this._database.CurrentCatalogName;
                        vd.Schema = schemaName;
                        viewsNode.ImageIndex = 4;
                        viewsNode.SelectedImageIndex = viewsNode.ImageIndex;
                        viewsNode.Tag = vd;
                        viewsNode.Nodes.Add(ObjectTreeData.CreateReloadNode());
                        schemaNode.Nodes.Add(viewsNode);
                    }
                }
            }
        }

        /// <summary>
        /// ツリー上でマウスダブルクリック時のイベントにおけるハンドラです。
        /// </summary>
        /// <param name="sender">イベントを発行したオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void _treeView_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            MainForm mainForm = (MainForm)this.Parent;

            System.Windows.Forms.TreeNode node = e.Node;
            ObjectTreeData nodeData = (ObjectTreeData)node.Tag;
            // Only table and view nodes open a grid; double-clicking a folder or the root falls
            // through, leaving the tree view's own expand and collapse behaviour.
            if (nodeData.Type == ObjectTreeData.NodeTypes.TABLE ||
                nodeData.Type == ObjectTreeData.NodeTypes.VIEW)
            {
                // The node text serves as object name; for table and view nodes BeforeExpand sets
                // the text and the tag's Name from the same string.
                string objectName = node.Text;
                // The last argument, false here and true in the New Record handler, is the only
                // difference between the two ways of opening the grid.
                ScriptForm gridForm = mainForm.CreateGridForm(nodeData.Catalog, nodeData.Schema, objectName, false);
                // CreateGridForm can return null, in which case nothing is focused.
                if (gridForm != null)
                {
                    gridForm.GridCtrl.Focus();
                }
            }
        }

        /// <summary>
        /// ツリー上でマウスクリック時のイベントにおけるハンドラです。
        /// </summary>
        /// <param name="sender">イベントを発行したオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void _treeView_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            // Show menu
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                System.Windows.Forms.TreeNode selectedNode = e.Node;
                // The right-clicked node becomes the selected node before the menu opens, because
                // every menu handler works on SelectedNode, not on the clicked node.
                this._treeView.SelectedNode = selectedNode;
                // GetNodeData throws if the node lacks an ObjectTreeData tag.
                ObjectTreeData nodeData = this.GetNodeData(selectedNode);
                // Only table and view nodes get the menu; right-clicking a folder, a schema or the
                // root shows nothing, so the handlers can rely on a table or view tag being
                // selected.
                switch (nodeData.Type)
                {
                    case ObjectTreeData.NodeTypes.TABLE:
                    case ObjectTreeData.NodeTypes.VIEW:
                        {
                            this._contextMenuStrip.Show(this._treeView, e.X, e.Y);
                            break;
                        }
                }
            }
        }

        #region Menu click event handler.

        /// <summary>
        /// グリッドを開くメニューのクリックイベントにおけるハンドラです。
        /// </summary>
        /// <param name="sender">イベントを発行したオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void _openMenuItem_Click(object sender, System.EventArgs e)
        {
            // Relies on the selection set by the right-click handler and opens the same grid as a
            // double-click on the node.
            System.Windows.Forms.TreeNode node = this._treeView.SelectedNode;
            ObjectTreeData nodeData = (ObjectTreeData)node.Tag;
            string nodeName = node.Text;

            MainForm mainForm = (MainForm)this.Parent;
            ScriptForm gridForm = mainForm.CreateGridForm(nodeData.Catalog, nodeData.Schema, nodeName, false);
            if (gridForm != null)
            {
                gridForm.GridCtrl.Focus();
            }
        }
        /// <summary>
        /// SELECT文を作製するメニューのクリックイベントにおけるハンドラです。
        /// </summary>
        /// <param name="sender">イベントを発行したオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void _selectMenuItem_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.TreeNode node = this._treeView.SelectedNode;
            ObjectTreeData nodeData = (ObjectTreeData)node.Tag;

            string script = "";
            try
            {
                // Asks the context's script generator for a SELECT on the selected object. A
                // DatabaseContextException is shown and the handler returns before any editor is
                // created, so a failed generation leaves no empty edit window.
                script = this._database.ScriptGenerator.GetSelectScript(nodeData.Catalog, nodeData.Schema, nodeData.Name);
            }
            catch (DatabaseContextException ex)
            {
                ProgramUtility.ShowError(ex);
                return;
            }
            // Each click creates a new edit window; the script becomes its whole text, and focus
            // moves into it.
            ScriptForm scriptForm = this.MainForm.CreateEditForm();
            scriptForm.EditControl.TextBox.Text = script;
            scriptForm.EditControl.TextBox.Focus();
        }
        /// <summary>
        /// CREATE文を作製するメニューのクリックイベントにおけるハンドラです。
        /// </summary>
        /// <param name="sender">イベントを発行したオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void _createSubMenu_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.TreeNode node = this._treeView.SelectedNode;
            ObjectTreeData nodeData = (ObjectTreeData)node.Tag;

            string script = "";
            try
            {
                // Produces the CREATE script from the selected node's catalog, schema and name,
                // with the same error handling as the SELECT handler.
                script = this._database.ScriptGenerator.GetCreateTableScript(nodeData.Catalog, nodeData.Schema, nodeData.Name);
            }
            catch (DatabaseContextException ex)
            {
                ProgramUtility.ShowError(ex);
                return;
            }
            ScriptForm scriptForm = this.MainForm.CreateEditForm();
            scriptForm.EditControl.TextBox.Text = script;
            scriptForm.EditControl.TextBox.Focus();
        }
        /// <summary>
        /// ノード名をコピーするメニューのクリックイベントにおけるハンドラです。
        /// </summary>
        /// <param name="sender">イベントを発行したオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void _copyNameMenuItem_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.TreeNode node = this._treeView.SelectedNode;
            // Copies the displayed node text, which for table and view nodes is the bare object
            // name without schema or catalog.
            System.Windows.Forms.Clipboard.SetText(node.Text);
        }
        /// <summary>
        /// SELECT*文を作製するメニューのクリックイベントにおけるハンドラです。
        /// </summary>
        /// <param name="sender">イベントを発行したオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void _selectAsteriskMenuItem_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.TreeNode node = this._treeView.SelectedNode;
            ObjectTreeData nodeData = (ObjectTreeData)node.Tag;

            string script = "";
            try
            {
                // Same flow as SELECT, using the generator's SELECT * script.
                script = this._database.ScriptGenerator.GetSelectAsteriskScript(nodeData.Catalog, nodeData.Schema, nodeData.Name);
            }
            catch (DatabaseContextException ex)
            {
                ProgramUtility.ShowError(ex);
                return;
            }
            ScriptForm scriptForm = this.MainForm.CreateEditForm();
            scriptForm.EditControl.TextBox.Text = script;
            scriptForm.EditControl.TextBox.Focus();
        }
        /// <summary>
        /// SELECT_WHERE文を作製するメニューのクリックイベントにおけるハンドラです。
        /// </summary>
        /// <param name="sender">イベントを発行したオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void _selectWhereMenuItem_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.TreeNode node = this._treeView.SelectedNode;
            ObjectTreeData nodeData = (ObjectTreeData)node.Tag;

            string script = "";
            try
            {
                // Same flow as SELECT, using the generator's SELECT with WHERE script.
                script = this._database.ScriptGenerator.GetSelectWhereScript(nodeData.Catalog, nodeData.Schema, nodeData.Name);
            }
            catch (DatabaseContextException ex)
            {
                ProgramUtility.ShowError(ex);
                return;
            }
            ScriptForm scriptForm = this.MainForm.CreateEditForm();
            scriptForm.EditControl.TextBox.Text = script;
            scriptForm.EditControl.TextBox.Focus();
        }
        /// <summary>
        /// 新規レコードを作製するメニューのクリックイベントにおけるハンドラです。
        /// </summary>
        /// <param name="sender">イベントを発行したオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void _newRecordMenuItem_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.TreeNode node = this._treeView.SelectedNode;
            ObjectTreeData nodeData = (ObjectTreeData)node.Tag;
            string nodeName = node.Text;

            MainForm mainForm = (MainForm)this.Parent;
            // Same call as Open Grid, but with true as the last argument.
            ScriptForm gridForm = mainForm.CreateGridForm(nodeData.Catalog, nodeData.Schema, nodeName, true);
            if (gridForm != null)
            {
                gridForm.GridCtrl.Focus();
            }
        }
        /// <summary>
        /// UPDATE文を作製するメニューのクリックイベントにおけるハンドラです。
        /// </summary>
        /// <param name="sender">イベントを発行したオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void _updateScriptMenuItem_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.TreeNode node = this._treeView.SelectedNode;
            ObjectTreeData nodeData = (ObjectTreeData)node.Tag;

            string script = "";
            try
            {
                // Same flow as SELECT, using the generator's UPDATE script.
                script = this._database.ScriptGenerator.GetUpdateScript(nodeData.Catalog, nodeData.Schema, nodeData.Name);
            }
            catch (DatabaseContextException ex)
            {
                ProgramUtility.ShowError(ex);
                return;
            }
            ScriptForm scriptForm = this.MainForm.CreateEditForm();
            scriptForm.EditControl.TextBox.Text = script;
            scriptForm.EditControl.TextBox.Focus();
        }
        /// <summary>
        /// DELETE文を作製するメニューのクリックイベントにおけるハンドラです。
        /// </summary>
        /// <param name="sender">イベントを発行したオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void _deleteScriptMenuItem_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.TreeNode node = this._treeView.SelectedNode;
            ObjectTreeData nodeData = (ObjectTreeData)node.Tag;

            string script = "";
            try
            {
                // Same flow as SELECT, using the generator's DELETE script.
                script = this._database.ScriptGenerator.GetDeleteScript(nodeData.Catalog, nodeData.Schema, nodeData.Name);
            }
            catch (DatabaseContextException ex)
            {
                ProgramUtility.ShowError(ex);
                return;
            }
            ScriptForm scriptForm = this.MainForm.CreateEditForm();
            scriptForm.EditControl.TextBox.Text = script;
            scriptForm.EditControl.TextBox.Focus();
        }
        
        #region Data export function.

        /// <summary>
        /// DataReader内のデータをCSV形式の文字列に編集して取得します。
        /// </summary>
        /// <param name="reader">編集をするデータ。</param>
        /// <param name="separator">項目を区切る文字列。必ずCSVとして編集する場合は","を指定します。</param>
        /// <returns>CSV形式の文字列。</returns>
        /// <example>TSVで編集する場合は、<c>GetDataReaderToCsv(dbReader, "\t")</c> としてください。</example>
        protected string GetDataReaderToCsv(System.Data.IDataReader reader, string separator)
        {
            // The header and the data rows are built in separate builders and joined at the end;
            // the capacity is only a starting size, and both builders grow past it for larger
            // results.
            StringBuilder sb = new StringBuilder("", 1048576);

            // The column count is read once and used for the header and for every row.
            int colCount = reader.FieldCount;
            //ヘッダ
            for (int colNo = 0; colNo < colCount; colNo++) {
                string header = reader.GetName(colNo);
                // A separator goes before every header but the first. sb starts empty, and even an
                // empty name adds four characters, so the check is true from the second column on.
                if (sb.Length > 0) sb.Append(separator);
                // Headers are quoted and wrapped in square brackets, with inner double quotes
                // doubled: a column named a"b is written as "[a""b]".
                if (header.IndexOf('"') >= 0) header = header.Replace("\"", "\"\"");
                sb.Append('"');
                sb.Append('[');
                sb.Append(header);
                sb.Append(']');
                sb.Append('"');
            }
            sb.Append("\r\n");
            //データ
            StringBuilder data = new StringBuilder("", 1048576);
            // Reads forward to the end and consumes the reader. With no rows, only the header line
            // is returned.
            while (reader.Read()) {
                StringBuilder sb2 = new StringBuilder();
                for (int colNo = 0; colNo < colCount; colNo++)
                {
                    object value = reader.GetValue(colNo);
                    if (colNo > 0) sb2.Append(separator);
                    if (value == null) value = "";
                    // Every field is quoted the same way regardless of type. A database NULL
                    // arrives as DBNull, whose text is empty, so it is written as two quotes. With
                    // a comma separator, the row 1, He said "hi" becomes "1","He said ""hi""".
                    string v = value.ToString();
                    if (v.IndexOf('"') >= 0) v = v.Replace("\"", "\"\"");
                    v = "\"" + v + "\"";
                    sb2.Append(v);
                }
                // Each row, like the header, ends with CRLF whatever the separator is.
                sb2.Append("\r\n");
                data.Append(sb2);
            }
            //戻り値
            return sb.Append(data).ToString();
        }

        /// <summary>
        /// DataReader内のデータをSQLのINSERT文の構文に編集した文字列に変換して取得します。
        /// </summary>
        /// <param name="reader">編集をするデータ。</param>
        /// <param name="tableName">出力先のテーブル名。</param>
        /// <returns>INSERT文の構文に編集した文字列。</returns>
        protected string GetDataReaderToSql(System.Data.IDataReader reader, string tableName)
        {
            // sb holds the statement head up to the opening parenthesis after VALUES. It is copied
            // in front of every row, so each row becomes its own INSERT statement.
            StringBuilder sb = new StringBuilder("");
            sb.Append("INSERT INTO ");
            sb.Append(tableName);
            sb.Append("\r\n");
            sb.Append("(");

            int colCount = reader.FieldCount;
            //ヘッダ
            for (int colNo = 0; colNo < colCount; colNo++) {
                string header = reader.GetName(colNo);
                // Column names are written unquoted, one per line after a tab, with a comma before
                // every name but the first.
                if (colNo > 0) sb.Append(",");
                sb.Append("\r\n\t");
                sb.Append(header);
            }
            sb.Append("\r\n");
            sb.Append(")\r\n");
            sb.Append("VALUES\r\n");
            sb.Append("(");
            //データ
            StringBuilder data = new StringBuilder("", 1048576);
            // For table EMP with columns ID and NAME and one row 1, O'Neil, the output is INSERT
            // INTO EMP, then an opening parenthesis, the tab-indented ID and NAME, and a closing
            // one, then VALUES, an opening parenthesis, '1' and 'O''Neil', and a closing one, then
            // a line holding a semicolon and a blank line.
            while (reader.Read()) {
                StringBuilder sb2 = new StringBuilder();
                for (int colNo = 0; colNo < colCount; colNo++)
                {
                    object value = reader.GetValue(colNo);
                    if (colNo > 0) sb2.Append(",");
                    sb2.Append("\r\n\t");
                    string v = value.ToString();
                    // Every non-null value becomes a quoted string literal, numbers included, with
                    // single quotes doubled; a DBNull becomes the keyword NULL.
                    if (value == null || value == System.DBNull.Value) {
                        v = "NULL";
                    } else {
                        if (v.IndexOf('\'') >= 0) v = v.Replace("'", "''");
                        v = "'" + v + "'";
                    }
                    sb2.Append(v);
                }
                sb2.Append("\r\n");
                // Head, values and terminator are appended per row, so n rows give n complete
                // statements.
                data.Append(sb);
                data.Append(sb2);
                data.Append(")\r\n;\r\n\r\n");
            }
            //戻り値
            return data.ToString();
        }

        /// <summary>
        /// エクスポートメニューのクリックイベントにおけるハンドラです。
        /// </summary>
        /// <param name="sender">イベントを発行したオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void _exportMenuItem_Click(object sender, System.EventArgs e)
        {
            //ノード名取得
            System.Windows.Forms.TreeNode node = this._treeView.SelectedNode;
            ObjectTreeData nodeData = (ObjectTreeData)node.Tag;
            // The file name and the queried table come from the tag's Name, not from the node
            // text.
            string nodeName = nodeData.Name;

            // Show Export dialog
            ExportForm dlg = new ExportForm();
            // Cancelling the dialog ends the export before any file or query is touched.
            if (dlg.ShowDialog(this) != System.Windows.Forms.DialogResult.OK) return;
            string folder = dlg.Folder;
            string filter = dlg.Filter;
            // File fullpath
            string filePath = System.IO.Path.Combine(folder, nodeName);
            ExportForm.Formats format = dlg.Format;
            switch (format)
            {
                case ExportForm.Formats.CSV:
                    filePath += ".csv";
                    break;
                case ExportForm.Formats.TSV:
                    filePath += ".tsv";
                    break;
                case ExportForm.Formats.SQL:
                    filePath += ".sql";
                    break;
                default:
                    throw new NotSupportedException();
            }
            // An existing file is replaced only after the user answers OK; any other answer ends
            // the export.
            if (System.IO.File.Exists(filePath)) {
                if (System.Windows.Forms.MessageBox.Show(this, "Over write file?\r\n" + System.IO.Path.GetFileName(filePath), System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OKCancel) != System.Windows.Forms.DialogResult.OK) {
                    return;
                }
            }

            //SQL作成
            filter = filter.Trim();
            // A blank filter, or the bare keyword WHERE, means no filter. Any other text is
            // appended verbatim. For example, "WHERE ID = 1" gives SELECT * FROM EMP WHERE ID = 1.
            // The table is read from the node's schema when it has one, e.g. "other.EMP".
            if (filter.Length == 0 || filter.Equals("WHERE", StringComparison.OrdinalIgnoreCase)) filter = "";
            string sql = "SELECT * FROM " + (string.IsNullOrEmpty(nodeData.Schema) ? nodeName : nodeData.Schema + "." + nodeName);
            if (filter.Length > 0) sql = sql + " " + filter;

            // The wait cursor is set inside the try, so the finally restores the default cursor
            // whether the export succeeds or fails.
            try
            {
                //Execute
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                string outString = "";
                // The whole result is built in memory as one string before the file is opened, so
                // a query error leaves an existing file as it was.
                using (DbCommand cmd = this._database.CreateCommand(sql))
                {
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        cmd.Dispose();
                        // Format is switched on a second time; values that passed the earlier
                        // switch match one of these cases, so its default throw is not reached for
                        // them.
                        switch (format)
                        {
                            case ExportForm.Formats.CSV: outString = this.GetDataReaderToCsv(reader, ","); break;
                            case ExportForm.Formats.TSV: outString = this.GetDataReaderToCsv(reader, "\t"); break;
                            case ExportForm.Formats.SQL: outString = this.GetDataReaderToSql(reader, nodeName); break;
                            default: throw new NotSupportedException();
                        }
                    }
                }
                //Save
                System.Text.Encoding outEnc = System.Text.Encoding.Default;
                byte[] b = outEnc.GetBytes(outString);
                // FileMode.Create truncates an existing file before the bytes are written.
                using (System.IO.FileStream file = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    file.Write(b, 0, b.Length);
                }
            }
            catch (DbException ex) {
                ProgramUtility.ShowError(this.MainForm, "Export failed.", ex);
            }
            catch (DatabaseContextException ex) {
                ProgramUtility.ShowError(this.MainForm, "Export failed.", ex);
            }
            catch (System.IO.IOException ex)
            {
                ProgramUtility.ShowError(this.MainForm, "Export failed.", ex);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        #endregion

        /// <summary>
        /// 対象ツリー要素からツリー情報を抽出します。
        /// </summary>
        /// <param name="node">対象となるツリー要素。</param>
        /// <returns><see cref="ObjectTreeData"/> オブジェクト。抽出できませんでした。ツリーを再作製してください。</returns>
        /// <exception cref="ArgumentNullException">引数として呼び出し側が null を指定しました。</exception>
        private ObjectTreeData GetNodeData(System.Windows.Forms.TreeNode node)
        {
            // Both the node and its tag are checked, so callers get an ArgumentNullException
            // naming the missing part instead of a cast or null reference failure.
            if (node == null) throw new ArgumentNullException("node");
            ObjectTreeData data = node.Tag as ObjectTreeData;
            if (data == null) throw new ArgumentNullException("data");
            return data;
        }

        /// <summary>
        /// テーブルプロパティメニューボタンのクリック時イベントにおけるハンドラです。
        /// </summary>
        /// <param name="sender">イベントを発生させたオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void _propertyMenuItem_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.TreeNode node = this._treeView.SelectedNode;
            // Goes through GetNodeData, so a missing selection or tag throws before the definition
            // form is requested.
            ObjectTreeData nodeData = this.GetNodeData(node);
            try
            {
                // A ProgramCancelException from the definition form is swallowed, so a cancel
                // there ends the click with no message.
                this.MainForm.CreateTableDefineForm(nodeData.Catalog, nodeData.Schema, nodeData.Name);
            }
            catch (ProgramCancelException) { }
        }

        /// <summary>
        /// INSERT文生成メニューボタンのクリック時イベントの処理です。
        /// </summary>
        /// <param name="sender">イベントを発生させたオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void _insertScriptMenuItem_Click(object sender, EventArgs e)
        {
            // GetNodeData is used instead of a direct cast, so a missing selection throws
            // ArgumentNullException.
            ObjectTreeData nodeData = this.GetNodeData(this._treeView.SelectedNode);
            string script = "";
            try
            {
                // Same error handling as the SELECT handler: a DatabaseContextException is shown,
                // and no editor is opened.
                script = this._database.ScriptGenerator.GetInsertScript(nodeData.Catalog, nodeData.Schema, nodeData.Name);
            }
            catch (DatabaseContextException ex)
            {
                ProgramUtility.ShowError(ex);
                return;
            }
            ScriptForm scriptForm = this.MainForm.CreateEditForm();
            // Unlike the SELECT, CREATE, UPDATE and DELETE handlers, no Focus call follows, so
            // focus stays where CreateEditForm leaves it.
            scriptForm.EditControl.TextBox.Text = script;
        }

        /// <summary>
        /// DROP文生成メニューボタンのクリック時イベントの処理です。
        /// </summary>
        /// <param name="sender">イベントを発生させたオブジェクト。</param>
        /// <param name="e">イベントデータ。</param>
        private void _dropScriptMenuItem_Click(object sender, EventArgs e)
        {
            ObjectTreeData nodeData = this.GetNodeData(this._treeView.SelectedNode);
            string script = "";
            try
            {
                // Same flow as the INSERT handler, using the generator's DROP script for the
                // selected object.
                script = this._database.ScriptGenerator.GetDropScript(nodeData.Catalog, nodeData.Schema, nodeData.Name);
            }
            catch (DatabaseContextException ex)
            {
                ProgramUtility.ShowError(ex);
                return;
            }
            ScriptForm scriptForm = this.MainForm.CreateEditForm();
            scriptForm.EditControl.TextBox.Text = script;
        }
        #endregion
    }
}
