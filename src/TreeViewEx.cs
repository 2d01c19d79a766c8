using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.EnterpriseServices;
using Microsoft.DirectX.AudioVideoPlayback;

namespace AsyncDirectXTreeView
{
    /// <summary>
    /// Checkbox tree of the desktop and drives. Folders load on first expand through a "-"
    /// placeholder child. Every node's Tag holds its root node's filesystem path, which replaces
    /// the first segment of FullPath to rebuild real paths.
    /// </summary>
    [Serializable()]
    public class TreeViewEx : UserControl, IDisposable
    {
        // serializable UI streams.
        public event BooleanHandler OnBusyStateChanged;
        public event ExceptionHandler OnPublishException;
        public event TextHandler OnPublishStatus;

        #region Private Controls

        private TreeView ctlTreeView;
        private PictureBox ctlSnapShot;
        private AviPlayerEx ctlAviPlayer;

        #endregion

        #region Private Declarations

        // non-serializable, for the life of the control instance.
        private ImageListsEx mctlImageLists = null;

        // the platform's directory separator: it joins the rebuilt paths, and a doubled one (after
        // a drive such as "C:\" or "/") is collapsed, so the paths match DirectoryInfo.FullName.
        private static readonly string msSeparator = Path.DirectorySeparatorChar.ToString();

        #endregion

        #region Private Data Members

        // serializable for object transpot. Use with care
        // the more transported, the more I/O operations!
        private System.Collections.Generic.List<string> mslSelections = new  System.Collections.Generic.List<string>();
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Public Constructors

        public TreeViewEx()
        {
            InitializeComponent();
        }

        ~TreeViewEx()
        {
            Dispose(false);
        }

        #endregion

        #region Delegate Methods

        // determine if an Async method is working.
        public bool IsAsyncBusy
        {
            // True only between ToggleIndicator(true) and ToggleIndicator(false), which show and
            // hide the snapshot.
            get { return this.ctlSnapShot.Visible; }
        }

        // a list of all checked nodes for return to the caller.
        public System.Collections.Generic.List<string> Selections
        {
            get { return this.mslSelections; }
            // Replaces the list used by all later lookups. Assigning null makes them throw.
            set { this.mslSelections = value; }
        }

        // returns the TreeView backcolor to the client.
        public Color BackColor
        {
            get { return ctlTreeView.BackColor; }
            set { this.ctlTreeView.BackColor = value; }
        }

        #endregion

        #region Private Fiunctions

        /// <summary>
        /// Adds an item to the selections list and checks the "current node"
        /// </summary>
        /// <param name="parentNode">The current directory TreeNode.
        /// This is needed to check if the parent dir is in the selection list.</param>
        /// <param name="childNode">The current TreeNode.</param>
        private void AddTreeNode(TreeNode parentNode, TreeNode childNode)
        {
            PublishStatus("Adding \"" + childNode.Text + "\"...");
            parentNode.Nodes.Add(childNode);     
            // The node goes into the tree before ToggleSelection because FullPath needs the node
            // to belong to a TreeView.
            ToggleSelection(childNode);
        }

        /// <summary>
        /// Enumerate logical drives.
        /// </summary>
        private void EnumerateDrives()
        {
            try
            {
                PublishStatus("Enumerating Logical Drives...");
                string dispName = null;
                int iconIndex;               
                string desktopName = System.Environment.SpecialFolder.Desktop.ToString();              
                // mctlImageLists is created in Load, so calling this before Load throws here and
                // the error is published. Each call adds another set of root nodes.
                iconIndex = mctlImageLists.GetFileIcon(string.Format("{0}\\desktop.ico", Application.StartupPath), false);
                TreeNode desktopNode = new TreeNode(desktopName, iconIndex, iconIndex);                          
                desktopNode.Tag = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                desktopNode.Nodes.Add("-"); // forces desktop node to contain a +
                ctlTreeView.Nodes.Add(desktopNode);   

                // get logical drive list
                string[] drives = System.IO.Directory.GetLogicalDrives(); 
                foreach (string drive in drives)
                {
                    iconIndex = mctlImageLists.GetDriveIcon(drive, ref dispName);
                    TreeNode driveNode = new TreeNode(dispName, iconIndex, iconIndex);                  
                    driveNode.Tag = drive;
                    driveNode.Nodes.Add("-"); // forces drive node to contain a +
                    ctlTreeView.Nodes.Add(driveNode);
                }
                Application.DoEvents();
            }
            catch (Exception exception)
            {
                this.PublishException(exception);
            }
            // Runs even after a failure. It restores the cursor, hides the snapshot and publishes
            // "Ready."
            this.ToggleIndicator(false);
        }
        
        /// <summary>
        /// Enumerate child directories.
        /// </summary>
        /// <param name="parentNode">The parent TreeNode.</param>
        private void EnumerateDirectory(TreeNode parentNode)
        {
            try
            {
                // For a folder Windows under the drive whose Tag is "C:\", segment 0 becomes "C:\"
                // and the join gives "C:\\Windows". Replace then collapses this to "C:\Windows".
                string[] directories = parentNode.FullPath.Split('\\');
                directories.SetValue(parentNode.Tag.ToString(), 0);
                DirectoryInfo parentDir = new DirectoryInfo(string.Join(msSeparator, directories).Replace(msSeparator + msSeparator, msSeparator));

                // enumerates child directories
                foreach (DirectoryInfo childDir in parentDir.GetDirectories())
                {
                    int iconIndex  = mctlImageLists.GetFolderIcon(childDir.Name, FolderState.Closed);
                    int openIconIndex = mctlImageLists.GetFolderIcon(childDir.Name, FolderState.Open);
                    TreeNode childNode = new TreeNode(childDir.Name, iconIndex, openIconIndex);
                    // The wait cursor is up, so AfterCheck ignores this. AddTreeNode records the
                    // checked children in the selections.
                    childNode.Checked = parentNode.Checked || this.SelectionExists(childDir.FullName);
                    childNode.Tag = parentNode.Tag;

                    // forces child node to contain a +
                    try
                    {
                        // Only a folder with at least one entry gets a placeholder. A folder that
                        // cannot be read gets none and shows no +.
                        if (childDir.GetDirectories().Length + childDir.GetFiles().Length > 0)
                            childNode.Nodes.Add("-");
                    }
                    catch { }

                    AddTreeNode(parentNode, childNode);
                }
                // enumerate files
                foreach (FileInfo file in parentDir.GetFiles())
                {
                    int iconIndex = mctlImageLists.GetFileIcon(file.FullName, false);
                    TreeNode childNode = new TreeNode(file.Name, iconIndex, iconIndex);
                    childNode.Checked = parentNode.Checked || this.SelectionExists(file.FullName);
                    childNode.Tag = parentNode.Tag;

                    AddTreeNode(parentNode, childNode);
                }
                Application.DoEvents();
            }
            catch (Exception exception)
            {
                this.PublishException(exception);
            }
            finally
            {
                // ensure the parent node is always visible
                parentNode.EnsureVisible();
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Positions the snapshot and AVI player 
        /// over the TreeViewEx control.
        /// </summary>
        private void PositionSnapShot()
        {
            // position the center of the control in the client center
            this.ctlAviPlayer.Left = (this.ctlTreeView.Width - this.ctlAviPlayer.Width) / 2;
            // With a 200x200 tree and a 32x32 player, Left and Top are both 84. The snapshot
            // becomes 198x198 at (1,1), so the tree's 1-pixel border stays visible.
            this.ctlAviPlayer.Top = (this.ctlTreeView.Height - this.ctlAviPlayer.Height) / 2;
            this.ctlSnapShot.Width = this.ctlTreeView.Width - 2;
            this.ctlSnapShot.Height = this.ctlTreeView.Height - 2;
        }

        /// <summary>
        /// Publish exception information to the delegate.
        /// </summary>
        /// <param name="exception"></param>
        private void PublishException(Exception exception)
        {
            if (OnPublishException != null)
                OnPublishException(exception);
        }

        /// <summary>
        /// Publish status text to the delegate.
        /// </summary>
        /// <param name="text"></param>
        private void PublishStatus(string text)
        {
            if (this.OnPublishStatus != null)
                OnPublishStatus(text);
            // Lets the status paint during long loops. Other queued handlers can also run before
            // this returns.
            Application.DoEvents();
        }
        
        /// <summary>
        /// Checks for a file or folder in the current selections list.
        /// </summary>
        /// <param name="fullPath">The full file path</param>
        private bool SelectionExists(string fullPath)
        {
            // Exact, case-sensitive match, so "C:\Foo" and "c:\foo" count as different.
            return this.mslSelections.Exists(delegate(string value) { return value == fullPath; });
        }

        /// <summary>
        /// Toggles the UI between busy/ready states.
        /// </summary>
        /// <param name="visible">When true the an "updating" indecator is displayed.
        /// when false it is hidden.</param>
        private void ToggleIndicator(bool visible)
        {
            Cursor = visible ? Cursors.WaitCursor : Cursors.Default;
            Application.DoEvents();

            // publish the indicator state.
            if (this.OnBusyStateChanged != null)
                OnBusyStateChanged(visible);

            if (visible)
            {
                // fast UI transition
                // take a snapshot of the tree.
                Gdi32.Snapshot(this.ctlTreeView, this.ctlSnapShot);
                this.ctlAviPlayer.Play();
            }
            else
            {
                this.ctlAviPlayer.Stop();
                this.PublishStatus("Ready.");
                // Hidden last, so IsAsyncBusy stays true until the player stops and "Ready." is
                // published.
                this.ctlSnapShot.Visible = false;
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Toggle child selections.
        /// </summary>
        /// <param name="parentNode">The parent TreeNode.</param>
        private void ToggleSelections(TreeNode parentNode)
        {
            foreach (TreeNode treeNode in parentNode.Nodes)
            {
                PublishStatus((parentNode.Checked ? "Selecting" : "Deselecting") 
                    + " \"" + treeNode.Text + "\"...");
                // Setting Checked raises AfterCheck, which returns at once under the wait cursor,
                // so ToggleSelection is called explicitly. Only loaded children are walked. An
                // unloaded folder takes its state from the parent when expanded.
                treeNode.Checked = parentNode.Checked;
                ToggleSelection(treeNode);

                // recurse child nodes.
                if (treeNode.Nodes.Count > 0)
                    ToggleSelections(treeNode);
            }
        }

        /// <summary>
        /// Toggles selection items.
        /// Both Files And directories must have a trailing \
        /// to differentiate between similarly named entities.
        /// </summary>
        /// <param name="treeNode">The current TreeNode.</param>
        private void ToggleSelection(TreeNode treeNode)
        {
            // dont show dummy nodes
            if (treeNode.Text == "-") { return; }

            // For "C:\Windows\System32", blanking the last segment and trimming one character
            // gives the parent "C:\Windows". A drive's child keeps the drive's own path, such as
            // "C:\", as its parent. A root node gives an empty parent.
            string[] splitPath = treeNode.FullPath.Split('\\');
            splitPath.SetValue(treeNode.Tag.ToString(), 0);        
            string path = string.Join(msSeparator, splitPath).Replace(msSeparator + msSeparator, msSeparator);

            splitPath.SetValue("", splitPath.Length - 1);            
            string parent = string.Join(msSeparator, splitPath).Replace(msSeparator + msSeparator, msSeparator);
            if (parent.Length > 0 && parent != treeNode.Tag.ToString())
                parent = parent.Substring(0, parent.Length - 1);

            // A checked path is added once and its parent's entry is dropped. Unchecking a node
            // under a checked parent puts the parent path back, then drops the node's own path.
            if (treeNode.Checked)
            {
                // add the checked item if it doesnt exist
                if (!this.SelectionExists(path))
                    this.mslSelections.Add(path);  

                // remove the parent if it exists.
                this.mslSelections.Remove(parent);
            }
            else
            {
                // add the parent if it doesnt exist and is checked
                if (treeNode.Parent != null && treeNode.Parent.Checked && !this.SelectionExists(parent))
                    this.mslSelections.Add(parent);
                
                // remove the unchecked item if it exists
                this.mslSelections.Remove(path);
            }
        }

     
        #endregion

        #region Protected Methods

        /// <summary>
        /// Dispose this instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Releases memory.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Starts the process of enumeration.
        /// </summary>
        public void Initialize()
        {
            this.EnumerateDrives();
        }

        #endregion

        #region Private Events

        private void TreeViewEx_Load(object sender, EventArgs e)
        {
            this.mctlImageLists = new ImageListsEx(this, IconSize.Small);
            this.ctlTreeView.ImageList = this.mctlImageLists.SmallImageList;
            // this fails in design mode.
            if (!this.DesignMode)
                this.ctlAviPlayer.Open("indicator.avi", true);
            this.PositionSnapShot();
        }

        private void TreeViewEx_Resize(object sender, EventArgs e)
        {
            this.PositionSnapShot();
        }
   
        private void TreeViewEx_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // A node can only expand when it has children, so Nodes[0] exists. A "-" first child
            // marks an unloaded folder. It is removed before loading so each folder is enumerated
            // once.
            if (e.Node.Nodes[0].Text == "-")
            {
                ToggleIndicator(true);
                PublishStatus("Enumerating \"" + e.Node.Text + "\"...");
                e.Node.Nodes[0].Remove();
                EnumerateDirectory(e.Node);
                ToggleIndicator(false);
            }
        }

        /// <summary>
        /// ToggleSelections checks children, which raises this event again for each one. The
        /// wait-cursor test makes those nested calls return, so only the outer call walks the
        /// subtree. ToggleIndicator(true) must therefore run first.
        /// </summary>
        private void TreeViewEx_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // dont fire selection updates when an UAtomic method is executing
            if (this.Cursor != Cursors.WaitCursor) // already busy.
            {
                this.ToggleIndicator(true);
                PublishStatus((e.Node.Checked ? "Selecting" : "Deselecting") + " \"" + e.Node.Text + "\" child nodes...");
                this.ToggleSelection(e.Node);
                this.ToggleSelections(e.Node);
                this.ToggleIndicator(false);
            }
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            this.ctlTreeView = new System.Windows.Forms.TreeView();
            this.ctlSnapShot = new System.Windows.Forms.PictureBox();
            this.ctlAviPlayer = new AsyncDirectXTreeView.AviPlayerEx();
            ((System.ComponentModel.ISupportInitialize)(this.ctlSnapShot)).BeginInit();
            this.SuspendLayout();
            // 
            // ctlTreeView
            // 
            this.ctlTreeView.CheckBoxes = true;
            this.ctlTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlTreeView.Indent = 14;
            this.ctlTreeView.ItemHeight = 17;
            this.ctlTreeView.Location = new System.Drawing.Point(0, 0);
            this.ctlTreeView.Name = "ctlTreeView";
            this.ctlTreeView.Size = new System.Drawing.Size(200, 200);
            this.ctlTreeView.TabIndex = 40;
            this.ctlTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewEx_AfterCheck);
            this.ctlTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeViewEx_BeforeExpand);
            // 
            // ctlSnapShot
            // 
            this.ctlSnapShot.Location = new System.Drawing.Point(1, 1);
            this.ctlSnapShot.Name = "ctlSnapShot";
            this.ctlSnapShot.Size = new System.Drawing.Size(198, 198);
            this.ctlSnapShot.TabIndex = 42;
            this.ctlSnapShot.TabStop = false;
            this.ctlSnapShot.Visible = false;
            // 
            // ctlAviPlayer
            // 
            this.ctlAviPlayer.BackColor = System.Drawing.SystemColors.Window;
            this.ctlAviPlayer.Continous = false;
            this.ctlAviPlayer.FileName = "";
            this.ctlAviPlayer.Location = new System.Drawing.Point(84, 84);
            this.ctlAviPlayer.Name = "ctlAviPlayer";
            this.ctlAviPlayer.Size = new System.Drawing.Size(32, 32);
            this.ctlAviPlayer.TabIndex = 43;
            this.ctlAviPlayer.Visible = false;
            // 
            // TreeViewEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ctlAviPlayer);
            this.Controls.Add(this.ctlSnapShot);
            this.Controls.Add(this.ctlTreeView);
            this.Name = "TreeViewEx";
            this.Size = new System.Drawing.Size(200, 200);
            this.Load += new System.EventHandler(this.TreeViewEx_Load);
            this.Resize += new System.EventHandler(this.TreeViewEx_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.ctlSnapShot)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
