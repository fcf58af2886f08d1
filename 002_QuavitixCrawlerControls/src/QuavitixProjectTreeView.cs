/*
 * A WinForms user control that shows projects as a folder tree built from encoded full names and
 * hands file work to its host through events. Populate and AddTreeNode turn QuavitixFolder chains
 * into nodes. Each node's Name holds the encoded full name, and its Tag holds true for a folder
 * and false for a project. projectCount follows project nodes as they are added and removed.
 * Context menus, the Delete key and drag and drop ask the host through events such as
 * RequestRename, RenameProjectFile and DeleteProjectFile, and most of them change the tree only
 * after the host returns true. A mode property switches between editing with drag, checkboxes that
 * collect project names, and plain selection, while AfterSelect keeps the current project bold and
 * stored in currentQuavitixFolder.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Quavitix.Crawler.Lib;
using Quavitix.Lib;
using Quavitix.Crawler.Controls.Properties;

namespace Quavitix.Crawler.Controls
{
    public class QuavitixProjectTreeView : UserControl
    {
        #region enums

        /// <summary>
        /// Chosen through QuavitixProjectTreeViewMode, whose setter reconfigures checkboxes,
        /// dropping and menu items. CreateProjectTreeNode also reads it to decide whether a new
        /// project node gets the project menu.
        /// </summary>
        public enum QuavitixProjectTreeViewModeEnum
        {
            /// <summary>
            /// Full editing: drag and drop are allowed, every menu item is present, and project
            /// nodes carry the project context menu.
            /// </summary>
            Normal,
            /// <summary>
            /// Selection is cancelled in BeforeSelect, and checked project names are gathered in
            /// stringCollectionCheckedProjectFullNames instead.
            /// </summary>
            CheckBoxes,
            /// <summary>
            /// No checkboxes and no dropping, with the create, rename and delete items taken out of
            /// the tree and folder menus.
            /// </summary>
            SingleSelect
        }

        #endregion

        #region delegates

        /// <summary>
        /// Raised from AfterSelect after the clicked project becomes current; projectFullName is
        /// the node's Name, the encoded full name.
        /// </summary>
        public delegate void OnSelectedProjectChanged(TreeViewEventArgs treeViewEventArgs, string projectFullName);

        /// <summary>
        /// Returning true cancels the selection of the given project. It is asked only for project
        /// nodes, and not at all while Sort runs.
        /// </summary>
        public delegate bool OnBeforeSelectedProjectChanged(string projectFullName);

        /// <summary>
        /// A null or empty result aborts the new-folder command.
        /// </summary>
        public delegate string OnRequestNewFolderNameHandler();

        /// <summary>
        /// The node is added to the tree only when this returns true; projectFullName is the
        /// encoded name the new node will carry.
        /// </summary>
        public delegate bool OnCreateNewProjectFileHandler(QuavitixProject newProject, string projectFullName);

        /// <summary>
        /// A null result aborts; otherwise the project's FullName becomes the node text.
        /// </summary>
        public delegate QuavitixProject OnRequestNewProjectHandler();

        /// <summary>
        /// useWildCard is false for a single project and true when a folder is deleted with
        /// everything under it.
        /// </summary>
        public delegate bool OnDeleteProjectFileHandler(string projectFullName, bool useWildCard);

        /// <summary>
        /// isProject tells a project rename from a folder rename. Returning currentName unchanged,
        /// or an empty string, makes the rename do nothing.
        /// </summary>
        public delegate string OnRequestRenameHandler(bool isProject, string currentName);

        /// <summary>
        /// useWildCard is true when a folder moves or is renamed and false for a single project.
        /// Returning false leaves the node where and as it is.
        /// </summary>
        public delegate bool OnRenameProjectFileHandler(string currentProjectFullName, string newProjectFullName, bool useWildCard);

        /// <summary>
        /// Receives one name from the project menu, or every project under a folder, depth first,
        /// from the folder menu.
        /// </summary>
        public delegate void OnExportProjectFileHandler(string[] projectFullNames);

        /// <summary>
        /// Raised only for project nodes, never for folders.
        /// </summary>
        public delegate void OnProjectDoubleClicked(object sender, TreeNodeMouseClickEventArgs treeNodeMouseClickEventArgs, string projectFullName);

        /// <summary>
        /// Returning false stops the drag before DoDragDrop is called.
        /// </summary>
        public delegate bool OnBeforeNodeDraggedHandler(string projectFullName, string projectName);

        #endregion

        #region class members

        /// <summary>
        /// Number of project nodes in the tree. Populate resets it, and every add, remove and
        /// delete path adjusts it. The delete handlers read it to keep at least one project.
        /// </summary>
        private int projectCount;
        /// <summary>
        /// Encoded full names of checked projects, in the order they were checked and without
        /// duplicates. It is cleared whenever the mode is set.
        /// </summary>
        private StringCollection stringCollectionCheckedProjectFullNames = new StringCollection();
        /// <summary>
        /// The project currently shown in bold. AfterSelect uses it to un-bold the previous node,
        /// and a project delete clears it.
        /// </summary>
        private QuavitixFolder currentQuavitixFolder;
        /// <summary>
        /// CreateProjectTreeNode, KeyDown, AfterCheck and the mode setter all branch on this value.
        /// </summary>
        private QuavitixProjectTreeViewModeEnum quavitixProjectTreeViewMode;
        /// <summary>
        /// Scroll direction for timerAutoScroll_Tick, written by treeView_DragOver.
        /// </summary>
        private bool scrollUp;

        #endregion

        #region designer members

        private IContainer components;
        private TreeView treeView;
        private ContextMenuStrip contextMenuStripFolder;
        private ToolStripMenuItem Folder_newFolderToolStripMenuItem;
        private ToolStripMenuItem Folder_newProjectToolStripMenuItem;
        private ToolStripMenuItem Folder_deleteFolderToolStripMenuItem;
        private ToolStripMenuItem Folder_renameFolderToolStripMenuItem;
        private ToolStripMenuItem Folder_collapseAllToolStripMenuItem;
        private ContextMenuStrip contextMenuStripProject;
        private ToolStripMenuItem Project_deleteProjectToolStripMenuItem;
        private ToolStripMenuItem Project_renameProjectToolStripMenuItem;
        private ToolStripMenuItem Project_newFolderToolStripMenuItem;
        private ToolStripMenuItem Folder_expandAllToolStripMenuItem;
        private ContextMenuStrip contextMenuStripTreeView;
        private ToolStripMenuItem TreeView_newProjectToolStripMenuItem;
        private ToolStripMenuItem TreeView_newFolderToolStripMenuItem;
        private ToolStripMenuItem TreeView_expandAllToolStripMenuItem;
        private ToolStripMenuItem TreeView_collapseAllToolStripMenuItem;
        /// <summary>
        /// Holds four images keyed folder, folder_open, internet and internet_grey at indexes 0 to
        /// 3. The code uses 0 for closed folders, 1 for open folders, 2 for a highlighted project
        /// and 3 for a plain project.
        /// </summary>
        private ImageList imageList;
        /// <summary>
        /// Ticks every 200 ms while a drag hovers near the upper or lower edge of the tree.
        /// </summary>
        private Timer timerAutoScroll;
        private ToolStripMenuItem Project_exportProjectToolStripMenuItem;
        private ToolStripMenuItem Folder_exportProjectToolStripMenuItem;

        #endregion

        #region events

        public event OnRequestNewFolderNameHandler RequestNewFolderName;

        public event OnRequestNewProjectHandler RequestNewProject;

        public event OnCreateNewProjectFileHandler CreateNewProjectFile;

        public event OnDeleteProjectFileHandler DeleteProjectFile;

        public event OnRequestRenameHandler RequestRename;

        public event OnRenameProjectFileHandler RenameProjectFile;

        public event OnExportProjectFileHandler ExportProjectFile;

        public event OnBeforeSelectedProjectChanged BeforeSelectedProjectChanged;

        public event OnSelectedProjectChanged SelectedProjectChanged;

        public event OnProjectDoubleClicked ProjectDoubleClicked;

        public event OnBeforeNodeDraggedHandler BeforeNodeDragged;

        #endregion

        #region constructors

        public QuavitixProjectTreeView()
        {
            // The mode field starts at its default, Normal, which matches the designer state of
            // dropping allowed and all menu items present.
            InitializeComponent();
        }

        #endregion

        #region public methods

        /// <summary>
        /// With selectFirstProject true, the first project reached through first children is
        /// selected and the tree gets focus.
        /// </summary>
        public void Populate(string[] projectFileNames, bool selectFirstProject)
        {
            Populate(projectFileNames, string.Empty, selectFirstProject);
        }

        /// <summary>
        /// The selected project is matched at any depth by its file name without extension,
        /// compared with node Names.
        /// </summary>
        public void Populate(string[] projectFileNames, string selectedProjectFileName)
        {
            Populate(projectFileNames, selectedProjectFileName, false);
        }

        private void Populate(string[] projectFileNames, string selectedProjectFileName, bool selectFirstProject)
        {
            // Clearing removes every node, so the count restarts at zero, and PopulateTreeView
            // adds one for each project node it creates.
            treeView.Nodes.Clear();
            projectCount = 0;

            if (projectFileNames != null && projectFileNames.Length > 0)
            {
                // CreateFolderTree merges the names into root folders; each root is rendered with
                // its whole subtree.
                Dictionary<string, QuavitixFolder> folderTree = QuavitixFolder.CreateFolderTree(projectFileNames);
                foreach (QuavitixFolder rootFolder in folderTree.Values)
                {
                    PopulateTreeView(rootFolder, treeView.Nodes);
                }
            }

            // An empty name with selectFirstProject false leaves nothing selected.
            if (string.IsNullOrEmpty(selectedProjectFileName))
            {
                if (selectFirstProject)
                {
                    SelectFirstProjectInTreeView(treeView.Nodes); // select first node
                    // Select gives the tree keyboard focus so the new selection is shown as
                    // active.
                    treeView.Select();
                }                
            }
            else
            {
                // Example: "Alpha.bin" is looked up as "Alpha", and the first match anywhere in
                // the tree is selected.
                TreeNode[] treeNodes = treeView.Nodes.Find(Path.GetFileNameWithoutExtension(selectedProjectFileName), true);

                if (treeNodes != null && treeNodes.Length > 0)
                {
                    treeView.SelectedNode = treeNodes[0];
                    treeView.Select();
                }
            }
        }

        /// <summary>
        /// Recurses through a QuavitixFolder. A bottom-level folder becomes a project node and
        /// counts once; any other folder becomes a folder node with its children rendered beneath
        /// it. It is virtual, so a subclass can change how nodes are built.
        /// </summary>
        protected virtual void PopulateTreeView(QuavitixFolder quavitixFolder, TreeNodeCollection treeNodeCollection)
        {
            if (quavitixFolder.IsBottomLevelFolder)
            {
                TreeNode treeNode = CreateProjectTreeNode(quavitixFolder);
                treeNodeCollection.Add(treeNode);
                projectCount++;
            }
            else
            {
                TreeNode treeNode = CreateFolderTreeNode(quavitixFolder);
                treeNodeCollection.Add(treeNode);

                foreach (QuavitixFolder rootFolder in quavitixFolder.ChildFolderCollection.Values)
                {
                    PopulateTreeView(rootFolder, treeNode.Nodes);
                }
            }
        }

        protected virtual TreeNode CreateFolderTreeNode(QuavitixFolder quavitixFolder)
        {
            // The node's Name gets the encoded full name that every Find in this control searches
            // by; its Text gets the decoded name shown to the user.
            return CreateFolderTreeNode(quavitixFolder.FullNameEncoded, quavitixFolder.NameDecoded);
        }

        /// <summary>
        /// Tag true marks a folder for IsFolder, and image 0 shows it closed. The folder menu is
        /// attached in every mode.
        /// </summary>
        protected virtual TreeNode CreateFolderTreeNode(string fullNameEncoded, string treeNodeText)
        {
            return new TreeNode(treeNodeText)
            {
                Name = fullNameEncoded,
                Tag = true,
                ImageIndex = 0,
                ContextMenuStrip = contextMenuStripFolder,
            };
        }

        protected virtual TreeNode CreateProjectTreeNode(QuavitixFolder quavitixFolder)
        {
            return CreateProjectTreeNode(quavitixFolder.FullNameEncoded, quavitixFolder.NameDecoded);
        }

        /// <summary>
        /// Tag false marks a project, which shows grey image 3 normally and image 2 when selected.
        /// Only Normal mode attaches the project menu; the mode setter adds it later on a switch to
        /// Normal.
        /// </summary>
        protected virtual TreeNode CreateProjectTreeNode(string fullnameEncoded, string treeNodeText)
        {
            TreeNode treeNode = new TreeNode(treeNodeText);
            treeNode.Name = fullnameEncoded;
            treeNode.Tag = false;
            treeNode.ImageIndex = 3;
            treeNode.SelectedImageIndex = 2;

            if (quavitixProjectTreeViewMode == QuavitixProjectTreeViewModeEnum.Normal)
            {
                treeNode.ContextMenuStrip = contextMenuStripProject;
            }

            return treeNode;
        }

        /// <summary>
        /// Reads the Tag flag. A null or non-bool Tag makes the cast throw, which is caught here,
        /// so such a node counts as a project.
        /// </summary>
        protected static bool IsFolder(TreeNode treeNode)
        {
            bool result = false;

            try
            {
                result = (bool)treeNode.Tag;
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Adds the project named by the file, creating any missing folders on the way, then sorts.
        /// The extension is removed before CreateFolder builds a folder chain, and that chain is
        /// walked downward from its RootFolder.
        /// </summary>
        public virtual void AddTreeNode(string projectFileName, bool overwrite, bool selectAfterAdd)
        {
            projectFileName = Path.GetFileNameWithoutExtension(projectFileName); // remove .bin or whatever is the current project file extension
            QuavitixFolder quavitixFolder = QuavitixFolder.CreateFolder(projectFileName);
            AddTreeNode(quavitixFolder.RootFolder, treeView.Nodes, overwrite, selectAfterAdd);
            // Sorting after the add moves the new node to its sorted place and keeps the selection
            // visible.
            Sort();
        }

        /// <summary>
        /// Handles one level of the chain per call, searching all descendants of the given
        /// collection by encoded full name. An existing folder is descended into. An existing leaf
        /// can be selected, and it is renamed when overwrite is true. A missing level becomes a
        /// folder node if it has children, or otherwise a project node that is counted once.
        /// </summary>
        private void AddTreeNode(QuavitixFolder quavitixFolder, TreeNodeCollection treeNodeCollection, bool overwrite, bool selectAfterAdd)
        {
            string fullnameEncoded = quavitixFolder.FullNameEncoded;
            TreeNode[] treeNodes = treeNodeCollection.Find(fullnameEncoded, true);

            if (treeNodes.Length > 0)
            {
                if (quavitixFolder.ChildFolderCollection.Count > 0)
                {
                    foreach (KeyValuePair<string, QuavitixFolder> keyValuePair in quavitixFolder.ChildFolderCollection)
                    {
                        // The walk continues in the existing node's children, so nodes already
                        // present are reused rather than duplicated.
                        AddTreeNode(keyValuePair.Value, treeNodes[0].Nodes, overwrite, selectAfterAdd);
                    }
                }
                else
                {
                    if (selectAfterAdd)
                    {
                        treeView.SelectedNode = treeNodes[0];
                    }

                    // Overwrite refreshes the shown text and the Name from the decoded and encoded
                    // forms without adding a node, so projectCount stays the same.
                    if (overwrite)
                    {
                        treeNodes[0].Text = quavitixFolder.NameDecoded;
                        treeNodes[0].Name = fullnameEncoded;
                    }
                }
            }
            else
            {
                if (quavitixFolder.ChildFolderCollection.Count > 0)
                {
                    TreeNode treeNodeChild = CreateFolderTreeNode(quavitixFolder);
                    treeNodeCollection.Add(treeNodeChild);

                    foreach (KeyValuePair<string, QuavitixFolder> keyValuePair in quavitixFolder.ChildFolderCollection)
                    {
                        AddTreeNode(keyValuePair.Value, treeNodeChild.Nodes, overwrite, selectAfterAdd);
                    }
                }
                else
                {
                    TreeNode treeNodeChild = CreateProjectTreeNode(quavitixFolder);
                    treeNodeCollection.Add(treeNodeChild);
                    // Only this branch counts a project, so adding an existing project a second
                    // time leaves the count unchanged.
                    projectCount++;

                    if (selectAfterAdd)
                    {
                        treeView.SelectedNode = treeNodeChild;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the first node anywhere in the tree whose Name matches the file name without
        /// extension, and lowers projectCount by one. Afterwards the first project is selected
        /// again, even when no node matched.
        /// </summary>
        public virtual void RemoveTreeNode(string projectFileName)
        {
            TreeNode[] treeNodes = treeView.Nodes.Find(Path.GetFileNameWithoutExtension(projectFileName), true);

            if (treeNodes != null && treeNodes.Length > 0)
            {
                treeNodes[0].Remove();
                projectCount--;
            }

            SelectFirstProjectInTreeView(treeView.Nodes);
        }

        /// <summary>
        /// Only the first node at each level is examined. A project there is selected and true is
        /// returned; a folder there is searched recursively and its result is returned. An empty
        /// collection, or a first folder with no projects under it, gives false with nothing
        /// selected. Selecting raises BeforeSelect and AfterSelect as a click would.
        /// </summary>
        private bool SelectFirstProjectInTreeView(TreeNodeCollection treeNodeCollection)
        {
            bool result = false;

            foreach (TreeNode treeNode in treeNodeCollection)
            {
                if (IsFolder(treeNode))
                {
                    result = SelectFirstProjectInTreeView(treeNode.Nodes);
                }
                else
                {
                    treeView.SelectedNode = treeNode;
                    result = true;
                }

                break;
            }

            return result;
        }

        /// <summary>
        /// Uses the same lookup as RemoveTreeNode, searching at any depth.
        /// </summary>
        public virtual bool TreeNodeExists(string projectFileName)
        {
            TreeNode[] treeNodes = treeView.Nodes.Find(Path.GetFileNameWithoutExtension(projectFileName), true);
            return treeNodes.Length > 0;
        }

        /// <summary>
        /// Counts non-folder nodes at every depth below the given collection; the folder that owns
        /// the collection is not itself counted.
        /// </summary>
        private int CountProjectsInFolder(TreeNodeCollection treeNodeCollection)
        {
            int result = 0;

            foreach (TreeNode treeNode in treeNodeCollection)
            {
                if (IsFolder(treeNode))
                {
                    result = result + CountProjectsInFolder(treeNode.Nodes);
                }
                else
                {
                    result++;
                }
            }

            return result;
        }

        /// <summary>
        /// Rewrites the prefix of each descendant's Name, matched ignoring case, and recurses into
        /// every node whether or not it matched; Text is never changed. Example: with old "Old" and
        /// new "New", a Name "OldChild" becomes "Child" after Remove, then "NewChild".
        /// </summary>
        private void RenameChildNodes(string oldFolderFullname, string newFolderFullname, TreeNodeCollection treeNodeCollection)
        {
            foreach (TreeNode treeNode in treeNodeCollection)
            {
                if (treeNode.Name.StartsWith(oldFolderFullname, StringComparison.InvariantCultureIgnoreCase))
                {
                    treeNode.Name = treeNode.Name.Remove(0, oldFolderFullname.Length);
                    treeNode.Name = newFolderFullname + treeNode.Name;
                }

                RenameChildNodes(oldFolderFullname, newFolderFullname, treeNode.Nodes);
            }
        }

        /// <summary>
        /// A null quavitixProject makes a folder, which is added at once without asking the host. A
        /// project is added only when CreateNewProjectFile is subscribed and returns true. The name
        /// clash check covers direct siblings only. Returns true only when a node was added.
        /// </summary>
        protected bool AddNewTreeNode(string treeNodeText, QuavitixProject quavitixProject, TreeNode treeNodeParent)
        {
            bool result = false;
            string projectFullnameEncoded = string.Empty;
            TreeNodeCollection treeNodeCollection;
            TreeNode[] treeNodes;

            if (treeNodeParent == null)
            {
                // At root the encoded name is the text encoded alone, and clashes are looked for
                // only among root nodes.
                projectFullnameEncoded = QuavitixFolder.EncodeName(treeNodeText);
                treeNodeCollection = treeView.Nodes;
                treeNodes = treeView.Nodes.Find(projectFullnameEncoded, false);
            }
            else
            {
                // Under a parent, the new name combines the text with the parent's encoded Name,
                // and only the parent's direct children are checked.
                projectFullnameEncoded = QuavitixFolder.CombineFolderNames(new string[] { treeNodeText }, new string[] { treeNodeParent.Name });
                treeNodeCollection = treeNodeParent.Nodes;
                treeNodes = treeNodeParent.Nodes.Find(projectFullnameEncoded, false);
            }

            if (treeNodes != null && treeNodes.Length > 0)
            {
                MessageBox.Show(string.Format(Resources.TheName0IsAlreadyUsedByAnotherProjectOrFolderPleaseChooseADifferentName, treeNodeText),
                                Resources.NameAlreadyUsed, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                TreeNode treeNodeChild = null;

                if (quavitixProject == null)
                {
                    treeNodeChild = CreateFolderTreeNode(projectFullnameEncoded, treeNodeText);
                    treeNodeCollection.Add(treeNodeChild);
                    result = true;
                }
                else
                {
                    if (CreateNewProjectFile != null)
                    {
                        treeNodeChild = CreateProjectTreeNode(projectFullnameEncoded, treeNodeText);

                        // The host gets the encoded name before the node is inserted, so it can
                        // create the file first; a false return keeps the node out of the
                        // collection.
                        if (CreateNewProjectFile(quavitixProject, treeNodeChild.Name))
                        {
                            treeNodeCollection.Add(treeNodeChild);
                            result = true;
                            projectCount++;
                        }
                    }
                }

                if (treeNodeChild != null)
                {
                    if (treeNodeParent != null)
                    {
                        // Expanding raises AfterExpand, which gives the folder its open image and
                        // lets the new child show before it is selected.
                        treeNodeParent.Expand();
                    }

                    treeView.SelectedNode = treeNodeChild;
                }
            }

            return result;
        }

        /// <summary>
        /// Sorts all nodes by text and keeps the selection. BeforeSelect is detached while this
        /// runs, so restoring the selection cannot be vetoed by the host or cancelled in CheckBoxes
        /// mode; it is attached again at the end. BeginUpdate and EndUpdate hold back redrawing
        /// during the sort.
        /// </summary>
        public virtual void Sort()
        {
            Cursor.Current = Cursors.WaitCursor;
            treeView.BeginUpdate();
            treeView.BeforeSelect -= treeView_BeforeSelect;
            TreeNode assignedNode = treeView.SelectedNode;
            treeView.Sort();
            treeView.SelectedNode = assignedNode; // sort will unassign the treeview selected node, so assign it again

            // EndUpdate speeds the drawing up after but must cause the selected node to unexpand so do not add it till after setting the .Text property, below.
            // cause it to pay attention and call AfterSelect.
            if (treeView.SelectedNode != null)
            {
                treeView.SelectedNode.Text = treeView.SelectedNode.Text;
            }

            treeView.EndUpdate();

            if (treeView.SelectedNode != null)
            {
                treeView.SelectedNode.EnsureVisible(); // when the selected node is not yet in visible on the treeview, this will make it visible
            }

            treeView.BeforeSelect += treeView_BeforeSelect;
            Cursor.Current = Cursors.Default;
        }

        #endregion

        #region events methods

        /// <summary>
        /// The context menu handlers act on treeView.SelectedNode, so a right click first moves the
        /// selection to the clicked node. In CheckBoxes mode BeforeSelect cancels this move, and
        /// the host may cancel it for projects; in both cases SelectedNode stays as it was.
        /// </summary>
        private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // select the node that was rigth clicked causing the TreeViewSelectedImageIndexChanged event to fire
                treeView.SelectedNode = e.Node;
            }
        }

        /// <summary>
        /// Double-clicking a folder raises nothing. For a project, the handler receives the
        /// original arguments and the node's encoded name.
        /// </summary>
        private void treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (!IsFolder(e.Node) && ProjectDoubleClicked != null)
            {
                ProjectDoubleClicked(sender, e, e.Node.Name);
            }
        }

        /// <summary>
        /// CheckBoxes mode blocks every selection, so checking is the only way to mark projects
        /// there. In other modes the host's answer for a project becomes Cancel, so returning true
        /// keeps the previous selection.
        /// </summary>
        private void treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (QuavitixProjectTreeViewMode == QuavitixProjectTreeViewModeEnum.CheckBoxes)
            {
                e.Cancel = true;
                return;
            }

            if (!IsFolder(e.Node) && BeforeSelectedProjectChanged != null)
            {
                e.Cancel = BeforeSelectedProjectChanged(e.Node.Name);
            }
        }

        /// <summary>
        /// A selected folder only updates its icon and keeps the current project marked. A selected
        /// project moves the bold highlight and is reported to the host.
        /// </summary>
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            treeView.BeginUpdate();
            
            if (IsFolder(e.Node))
            {
                // Uses image 1 for an expanded folder and 0 for a collapsed one, the same rule
                // that AfterExpand and AfterCollapse apply.
                if (e.Node.IsExpanded)
                {
                    e.Node.ImageIndex = e.Node.SelectedImageIndex = 1;
                }
                else
                {
                    e.Node.ImageIndex = e.Node.SelectedImageIndex = 0;
                }

                // With no current project, selecting a folder selects the first project instead,
                // which raises AfterSelect again for that project.
                if (currentQuavitixFolder == null)
                {
                    SelectFirstProjectInTreeView(treeView.Nodes);
                }
                else
                {
                    TreeNode[] treeNodes = treeView.Nodes.Find(currentQuavitixFolder.FullNameEncoded, true);

                    if (treeNodes.Length > 0)
                    {
                        // Otherwise the current project's node, found at any depth by its encoded
                        // name, gets image 2.
                        treeNodes[0].ImageIndex = 2; // select project open image
                    }
                }
            }
            else if (!IsFolder(e.Node))
            {
                if (SelectedProjectChanged != null)
                {
                    if (currentQuavitixFolder != null)
                    {
                        TreeNode[] makeRegularTreeNodes = treeView.Nodes.Find(currentQuavitixFolder.FullNameEncoded, true);

                        if (makeRegularTreeNodes.Length > 0)
                        {
                            // The previous project goes back to the regular font and the grey
                            // image 3. Its Text is then assigned to itself, the same step Sort
                            // takes on the selected node, so the node is refreshed with the new
                            // font.
                            makeRegularTreeNodes[0].NodeFont = new Font(treeView.Font, FontStyle.Regular);
                            makeRegularTreeNodes[0].Text = makeRegularTreeNodes[0].Text;
                            makeRegularTreeNodes[0].ImageIndex = 3; // select regular image
                        }
                    }

                    // The new project becomes bold. Its image is not changed here, because a
                    // selected project already shows SelectedImageIndex 2.
                    e.Node.NodeFont = new Font(treeView.Font, FontStyle.Bold);
                    e.Node.Text = e.Node.Text;
                    // currentQuavitixFolder is set before the host is told, so a handler reading
                    // CurrentQuavitixFolder sees the new project. This whole project branch,
                    // bookkeeping included, runs only when SelectedProjectChanged has a
                    // subscriber.
                    currentQuavitixFolder = QuavitixFolder.CreateFolder(e.Node.Name);
                    SelectedProjectChanged(e, e.Node.Name);
                }
            }

            treeView.EndUpdate();
        }

        private void treeView_KeyDown(object sender, KeyEventArgs e)
        {
            // delete project or folder when user presses the 'Delete' key and there is no modifiers like Alt, Shift, and Ctrl
            if (treeView.SelectedNode != null && quavitixProjectTreeViewMode == QuavitixProjectTreeViewModeEnum.Normal)
            {
                // Routed to the same handlers as the context menu, so the same last-project checks
                // and confirmation apply. Only Normal mode offers delete in its menus.
                if (e.KeyCode == Keys.Delete && e.Modifiers == 0)
                {
                    if (IsFolder(treeView.SelectedNode))
                    {
                        Folder_deleteFolderToolStripMenuItem_Click(sender, e);
                    }
                    else
                    {
                        Project_deleteProjectToolStripMenuItem_Click(sender, e);
                    }
                }
            }
        }

        /// <summary>
        /// Image 1 shows an open folder; setting both indexes makes the folder look the same
        /// whether or not it is selected.
        /// </summary>
        private void treeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            if (IsFolder(e.Node))
            {
                e.Node.ImageIndex = e.Node.SelectedImageIndex = 1; // folder open
            }
        }

        /// <summary>
        /// Image 0 shows a closed folder, with both indexes set for the same reason as in
        /// AfterExpand.
        /// </summary>
        private void treeView_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            if (IsFolder(e.Node))
            {
                e.Node.ImageIndex = e.Node.SelectedImageIndex = 0; // folder closed
            }
        }

        /// <summary>
        /// Runs for user clicks and for Checked set in code, so a folder's change spreads down the
        /// tree: each child that changes raises this handler again, and nested folders pass it
        /// further. Only project nodes enter the name list; image 2 marks a checked project and
        /// image 3 an unchecked one.
        /// </summary>
        private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (quavitixProjectTreeViewMode == QuavitixProjectTreeViewModeEnum.CheckBoxes)
            {
                if (IsFolder(e.Node))
                {
                    foreach (TreeNode treeNode in e.Node.Nodes)
                    {
                        treeNode.Checked = e.Node.Checked;
                    }
                }
                else
                {
                    if (e.Node.Checked)
                    {
                        // The Contains test keeps the list free of duplicates when the same
                        // project is checked again.
                        if (!stringCollectionCheckedProjectFullNames.Contains(e.Node.Name))
                        {
                            stringCollectionCheckedProjectFullNames.Add(e.Node.Name);
                        }
                        
                        e.Node.ImageIndex = 2; // use the blue icon
                    }
                    else
                    {
                        // Removing a name that is not in the list leaves the collection unchanged.
                        stringCollectionCheckedProjectFullNames.Remove(e.Node.Name);
                        e.Node.ImageIndex = 3; // use the grey icon
                    }
                }
            }
        }

        /// <summary>
        /// The mode setter sets OwnerDrawText only in CheckBoxes mode, so this handler runs there
        /// and hands all drawing back to the system.
        /// </summary>
        private void treeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (QuavitixProjectTreeViewMode == QuavitixProjectTreeViewModeEnum.CheckBoxes)
            {
                e.DrawDefault = true;
            }
        }

        #region drag and drop events

        /// <summary>
        /// The host can veto a drag of the dragged node only when it subscribes; otherwise the
        /// drag always starts. The TreeNode given to DoDragDrop is stored under its type's full
        /// name, which is the format treeView_DragDrop looks for.
        /// </summary>
        private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode draggedNode = e.Item as TreeNode;

            if (BeforeNodeDragged != null && draggedNode != null)
            {
                if (BeforeNodeDragged(draggedNode.Name, draggedNode.Text))
                {
                    DoDragDrop(e.Item, DragDropEffects.Move);
                }
            }
            else
            {                
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Every drag that enters the tree is offered as a move, whatever its data; DragDrop
        /// decides whether anything happens.
        /// </summary>
        private void treeView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Keeps auto-scroll running while the cursor is within 20 pixels of the lower or upper
        /// edge. Example: with Bottom at 300, a cursor at Y 285 gives 305 &gt; 300, so scrollUp
        /// becomes false and the timer starts; moving back to the middle stops it.
        /// </summary>
        private void treeView_DragOver(object sender, DragEventArgs e)
        {
            Point pt = treeView.PointToClient(Cursor.Position);

            if (pt.Y + 20 > treeView.Bottom)
            {
                scrollUp = false;
                timerAutoScroll.Enabled = true;
            }
            else if (pt.Y < treeView.Top + 20)
            {
                scrollUp = true;
                timerAutoScroll.Enabled = true;
            }
            else
            {
                timerAutoScroll.Enabled = false;
            }
        }

        /// <summary>
        /// Rejects drops that would change nothing or would put a folder inside itself. It then
        /// passes the move to MoveTreeNode, with a folder target, or with the parent of a project
        /// target.
        /// </summary>
        private void treeView_DragDrop(object sender, DragEventArgs e)
        {
            TreeNode destinationNode;
            TreeNode nodeToMove;
            Point pt;

            // The drag ends here, so the auto-scroll that treeView_DragOver may have left on stops.
            timerAutoScroll.Enabled = false;

            // Check that there is a TreeNode being dragged
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                // Get the TreeView raising the event (in case there are multiple TreeView controls)
                TreeView treeView = (TreeView)sender;

                // Get the TreeNode being dragged
                nodeToMove = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");

                // Compute drag position and identify the node its over
                pt = treeView.PointToClient(new Point(e.X, e.Y));
                // GetNodeAt returns null over empty space in the tree, and a null target means the
                // root.
                destinationNode = treeView.GetNodeAt(pt);

                if (nodeToMove != null)
                {
                    // if destination node is empty move node to the root => note that among to the root nodes not allowed to move to root if just at root
                    if (destinationNode == null)
                    {
                        // A node already at root gains nothing from a drop on the root, so only
                        // child nodes move there.
                        if (nodeToMove.Parent != null)
                        {
                            MoveTreeNode(nodeToMove, null);
                        }
                    }
                    else
                    {
                        if (IsFolder(nodeToMove))
                        {
                            // The FullPath of every descendant starts with the folder's own
                            // FullPath and a separator, so this check keeps a folder out of its own
                            // subtree, and a sibling whose name only begins the same way passes.
                            // Dropping a folder on itself also stops here.
                            if ((destinationNode.FullPath + treeView.PathSeparator).StartsWith(nodeToMove.FullPath + treeView.PathSeparator))
                            {
                                return; // not allowed to move a folder to one of it childs
                            }
                            else
                            {
                                if (IsFolder(destinationNode))
                                {
                                    if (nodeToMove.Name == destinationNode.Name)
                                    {
                                        return; // not allowed to move a folder in the same place
                                    }
                                }
                                else
                                {
                                    if (destinationNode.Parent != null && nodeToMove.Name == destinationNode.Parent.Name)
                                    {
                                        return; // not allowed to move a folder in the same place
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (IsFolder(destinationNode))
                            {
                                // A project dropped on the folder that already holds it is
                                // ignored.
                                if (nodeToMove.Parent != null && nodeToMove.Parent.Name == destinationNode.Name)
                                {
                                    return; // not allowed to move a project in the same place
                                }
                            }
                            else
                            {
                                // A project dropped on itself ends here.
                                if (nodeToMove.Name == destinationNode.Name)
                                {
                                    return; // not allowed to move a project in the same place
                                }
                            }
                        }

                        // check if destination node is a folder add the node to its childs
                        if (IsFolder(destinationNode))
                        {
                            // A folder target receives the node as a child. A project target means
                            // its parent, and a null parent at root sends the node to the root.
                            MoveTreeNode(nodeToMove, destinationNode);
                        }
                        else
                        {
                            // destination node is a project, move tree node at the same level of the destination node
                            MoveTreeNode(nodeToMove, destinationNode.Parent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the encoded name at the target and refuses when one of the target's direct
        /// children already has that name; otherwise it asks RenameProjectFile. On success a clone
        /// replaces the original, so the whole subtree moves at once. With no RenameProjectFile
        /// subscriber nothing moves.
        /// </summary>
        private void MoveTreeNode(TreeNode treeNodeToMove, TreeNode treeNodeDestination)
        {
            string projectFullnameEncoded;
            TreeNode[] treeNodes;

            if (treeNodeDestination == null)
            {
                // For the root, the new name is the bottom-level part of the node's encoded Name,
                // checked among root nodes only.
                projectFullnameEncoded = QuavitixFolder.GetEncodedBottomLevelFolder(treeNodeToMove.Name);
                treeNodes = treeView.Nodes.Find(projectFullnameEncoded, false);
            }
            else
            {
                // Under a folder, the new name combines the node's shown Text with the folder's
                // encoded Name.
                projectFullnameEncoded = QuavitixFolder.CombineFolderNames(new string[] { treeNodeToMove.Text }, new string[] { treeNodeDestination.Name });
                treeNodes = treeNodeDestination.Nodes.Find(projectFullnameEncoded, false);
            }

            if (treeNodes != null && treeNodes.Length > 0)
            {
                MessageBox.Show(string.Format(Resources._0CannotBeMovedBecauseAProjectOrFolderWithTheSameNameAlreadyExists, treeNodeToMove.Text),
                                Resources.NameAlreadyUsed, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                if (RenameProjectFile != null)
                {
                    bool result;

                    if (IsFolder(treeNodeToMove))
                    {
                        // The host receives the old and new encoded names, with useWildCard true
                        // for a folder and false for a project.
                        result = RenameProjectFile(treeNodeToMove.Name, projectFullnameEncoded, true);
                    }
                    else
                    {
                        result = RenameProjectFile(treeNodeToMove.Name, projectFullnameEncoded, false);
                    }

                    if (result)
                    {
                        // Clone copies the node with its subtree. Descendants in the copy are
                        // renamed from the original's prefix to the new one, and the original
                        // keeps its name until it is removed.
                        TreeNode treeNodeClone = (TreeNode)treeNodeToMove.Clone();
                        treeNodeClone.Name = projectFullnameEncoded;

                        // rename childs
                        if (IsFolder(treeNodeToMove))
                        {
                            RenameChildNodes(treeNodeToMove.Name, projectFullnameEncoded, treeNodeClone.Nodes);                            
                        }

                        if (treeNodeDestination == null)
                        {
                            treeView.Nodes.Add(treeNodeClone);
                        }
                        else
                        {
                            treeNodeDestination.Nodes.Add(treeNodeClone);
                        }

                        // The clone is selected before the original is removed, so removing the
                        // original does not take the selected node away; Sort then restores this
                        // selection and scrolls it into view.
                        treeView.SelectedNode = treeNodeClone;
                        treeNodeToMove.Remove(); // remove the node that the user wants to move
                        Sort();
                    }
                }
            }
        }

        /// <summary>
        /// Sends message 277 to the tree's window on each tick, with wParam 0 while scrollUp is set
        /// and 1 otherwise.
        /// </summary>
        private void timerAutoScroll_Tick(object sender, EventArgs e)
        {
            if (scrollUp)
                SendMessage(treeView.Handle, 277, 0, 0);
            else
                SendMessage(treeView.Handle, 277, 1, 0);
        }

        #endregion

        #region contextmenustripTreeView events

        /// <summary>
        /// For a new project at root, the host supplies the project and AddNewTreeNode asks
        /// CreateNewProjectFile; the tree is sorted whether or not a node was added.
        /// </summary>
        private void TreeView_newProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (RequestNewProject != null)
            {
                QuavitixProject quavitixProject = RequestNewProject();

                if (quavitixProject != null)
                {
                    AddNewTreeNode(quavitixProject.FullName, quavitixProject, null);
                    Sort();
                }
            }
        }

        /// <summary>
        /// A new root folder is created in the tree only; the host is asked for nothing but the
        /// name.
        /// </summary>
        private void TreeView_newFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (RequestNewFolderName != null)
            {
                string treeNodeText = RequestNewFolderName();

                if (!string.IsNullOrEmpty(treeNodeText))
                {
                    AddNewTreeNode(treeNodeText, null, null);
                    Sort();
                }
            }
        }

        private void TreeView_expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // expand all projects and folders including nested folders not visible
            treeView.ExpandAll();
        }

        private void TreeView_collapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // collapse all folders
            treeView.CollapseAll();
        }

        #endregion

        #region contextmenustripProject events

        /// <summary>
        /// Exports the selected project alone, as a one-element array holding its encoded name.
        /// </summary>
        private void Project_exportProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ExportProjectFile != null)
            {
                ExportProjectFile(new string[] { treeView.SelectedNode.Name });
            }
        }

        /// <summary>
        /// Requires at least two projects so that the last one cannot go. Example: with
        /// projectCount 1 the warning shows and the host is not called; with 2, a confirmed delete
        /// that the host accepts leaves 1.
        /// </summary>
        private void Project_deleteProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // check that the project is not the only one, at least one project must exist !
            if (projectCount > 1)
            {
                if (DeleteProjectFile != null)
                {
                    if (MessageBox.Show(string.Format(Resources.AreYouSureYouWantToDeleteTheProject0, treeView.SelectedNode.Text),
                        Resources.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // As for a folder, the node goes and the count is lowered only when the
                        // host reports that the file was deleted.
                        if (DeleteProjectFile(treeView.SelectedNode.Name, false))
                        {
                            // Clearing the current project means AfterSelect has no previous node
                            // to un-bold when the next project is selected.
                            currentQuavitixFolder = null;
                            treeView.SelectedNode.Remove();
                            projectCount--;
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(Resources.TheProjectCanNotBeDeletedBecauseAtLeastOneProjectMustExist,
                                Resources.ProjectCanNotBeDeleted, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Asks the host for a new name and checks the project's siblings for a clash. When the
        /// host approves, it updates the node's Text and Name and the current project together.
        /// </summary>
        private void Project_renameProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (RequestRename != null)
            {
                string projectNameModified = RequestRename(true, treeView.SelectedNode.Text);
                string newFullname = string.Empty;

                // the project's name cannot be empty and the project name should not be the same
                if (!treeView.SelectedNode.Text.Equals(projectNameModified, StringComparison.InvariantCulture) && !string.IsNullOrEmpty(projectNameModified))
                {
                    TreeNode[] treeNodes = null;

                    if (treeView.SelectedNode.Parent == null)
                    {
                        // A root project uses the encoded name alone, and clashes are looked for
                        // among root nodes.
                        newFullname = QuavitixFolder.EncodeName(projectNameModified);
                        treeNodes = treeView.Nodes.Find(newFullname, false);
                    }
                    else
                    {
                        // A nested project combines the new name with its parent folder's encoded
                        // Name, and only that folder's children are checked.
                        newFullname = QuavitixFolder.CombineFolderNames(new string[] { projectNameModified }, new string[] { treeView.SelectedNode.Parent.Name });
                        treeNodes = treeView.SelectedNode.Parent.Nodes.Find(newFullname, false);
                    }

                    if (treeNodes != null && treeNodes.Length > 0)
                    {
                        MessageBox.Show(string.Format(Resources.TheName0IsAlreadyUsedByAnotherProjectOrFolderPleaseChooseADifferentName, projectNameModified),
                                                Resources.NameAlreadyUsed, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        if (RenameProjectFile != null)
                        {
                            if (RenameProjectFile(treeView.SelectedNode.Name, newFullname, false))
                            {
                                treeView.SelectedNode.Text = projectNameModified;
                                treeView.SelectedNode.Name = newFullname;
                                // The current project is set from the new encoded name, matching
                                // the node's new Name.
                                currentQuavitixFolder = QuavitixFolder.CreateFolder(newFullname);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The new folder becomes a sibling of the selected project: it goes under the project's
        /// parent folder, or at root when the project has no parent.
        /// </summary>
        private void Project_newFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (RequestNewFolderName != null)
            {
                string treeNodeText = RequestNewFolderName();

                if (!string.IsNullOrEmpty(treeNodeText))
                {
                    AddNewTreeNode(treeNodeText, null, treeView.SelectedNode.Parent);
                    Sort();
                }
            }
        }

        #endregion

        #region contextmenustripFolder events

        /// <summary>
        /// The names are collected before the subscriber check; a folder with no projects gives an
        /// empty array.
        /// </summary>
        private void Folder_exportProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] projectFullnames = GetProjectFullnamesInFolder(treeView.SelectedNode);

            if (ExportProjectFile != null)
            {
                ExportProjectFile(projectFullnames);
            }
        }

        /// <summary>
        /// Depth first, in the current child order; non-folder nodes at every depth contribute
        /// their encoded Name.
        /// </summary>
        private string[] GetProjectFullnamesInFolder(TreeNode treeNode)
        {
            List<string> result = new List<string>();
            
            foreach (TreeNode childTreeNode in treeNode.Nodes)
            {
                if (IsFolder(childTreeNode))
                {
                    result.AddRange(GetProjectFullnamesInFolder(childTreeNode));
                }
                else
                {
                    result.Add(childTreeNode.Name);
                }
            }

            return result.ToArray();
        }

        private void Folder_newFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike the root and project variants, this one also requires a selected node.
            if (RequestNewFolderName != null && treeView.SelectedNode != null)
            {
                string treeNodeText = RequestNewFolderName();

                if (!string.IsNullOrEmpty(treeNodeText))
                {
                    AddNewTreeNode(treeNodeText, null, treeView.SelectedNode);
                    Sort();
                }
            }
        }

        /// <summary>
        /// The new project goes directly under the selected folder.
        /// </summary>
        private void Folder_newProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (RequestNewProject != null)
            {
                QuavitixProject quavitixProject = RequestNewProject();

                if (quavitixProject != null)
                {
                    AddNewTreeNode(quavitixProject.FullName, quavitixProject, treeView.SelectedNode);
                    Sort();
                }
            }
        }

        /// <summary>
        /// Uses the same clash check as a project rename, against the folder's siblings. The host
        /// is asked only when the folder holds at least one project and RenameProjectFile is
        /// subscribed; otherwise result stays true and only the tree is renamed.
        /// </summary>
        private void Folder_renameFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (RequestRename != null)
            {
                string folderNameModified = RequestRename(false, treeView.SelectedNode.Text);
                string newFullname = string.Empty;

                // the folder's name cannot be empty and the project name should not be the same
                if (!treeView.SelectedNode.Text.Equals(folderNameModified, StringComparison.InvariantCulture) && !string.IsNullOrEmpty(folderNameModified))
                {
                    TreeNode[] treeNodes = null;

                    if (treeView.SelectedNode.Parent == null)
                    {
                        newFullname = QuavitixFolder.EncodeName(folderNameModified);
                        treeNodes = treeView.Nodes.Find(newFullname, false);
                    }
                    else
                    {
                        newFullname = QuavitixFolder.CombineFolderNames(new string[] { folderNameModified }, new string[] { treeView.SelectedNode.Parent.Name });
                        treeNodes = treeView.SelectedNode.Parent.Nodes.Find(newFullname, false);
                    }

                    if (treeNodes != null && treeNodes.Length > 0)
                    {
                        MessageBox.Show(string.Format(Resources.TheName0IsAlreadyUsedByAnotherProjectOrFolderPleaseChooseADifferentName, folderNameModified),
                                                Resources.NameAlreadyUsed, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        bool result = true;

                        if (CountProjectsInFolder(treeView.SelectedNode.Nodes) > 0 && RenameProjectFile != null)
                        {
                            result = RenameProjectFile(treeView.SelectedNode.Name, newFullname, true);
                        }

                        if (result)
                        {
                            // Descendants are renamed first, while SelectedNode.Name still holds
                            // the old prefix that RenameChildNodes strips.
                            RenameChildNodes(treeView.SelectedNode.Name, newFullname, treeView.SelectedNode.Nodes);
                            treeView.SelectedNode.Text = folderNameModified;
                            treeView.SelectedNode.Name = newFullname;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refuses when the folder holds every project. Example: with 5 projects and 5 inside the
        /// folder, 5 &gt;= 5 shows a warning; with 2 inside, a confirmed delete that the host
        /// accepts leaves projectCount at 3. An empty folder in a tree with no projects gives 0
        /// &gt;= 0 and is refused too.
        /// </summary>
        private void Folder_deleteFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int projectCountInFolder = CountProjectsInFolder(treeView.SelectedNode.Nodes);

            if (projectCountInFolder >= projectCount)
            {
                MessageBox.Show(string.Format(Resources.TheFolder0CanNotBeDeletedBecauseItContainsAllExistingProjectsAtLeastOneProjectMustExist, treeView.SelectedNode.Text),
                                Resources.FolderCanNotBeDeleted, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                if (DeleteProjectFile != null)
                {
                    if (MessageBox.Show(string.Format(Resources.AreYouSureYouWantToDeleteTheFolder0AndAllItsContents, treeView.SelectedNode.Text),
                        Resources.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        if (DeleteProjectFile(treeView.SelectedNode.Name, true))
                        {
                            // The count drops by the number of projects counted before the host
                            // call, and then the folder goes with its subtree.
                            projectCount = projectCount - projectCountInFolder;
                            treeView.SelectedNode.Remove();
                        }
                    }
                }
            }
        }

        private void Folder_expandAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // only expand the current folder and all its childs
            treeView.SelectedNode.ExpandAll();
        }

        private void Folder_collapseAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // collapse current folder and all its childs
            treeView.SelectedNode.Collapse(false);
        }

        #endregion

        #endregion

        #region properties

        /// <summary>
        /// Hidden from designer serialization, so the designer does not write it. The setter looks
        /// up the folder's encoded name at any depth. When found, the node is selected, which
        /// raises BeforeSelect and AfterSelect, and the field then takes the given value. A null or
        /// unknown value clears both the selection and the field.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual QuavitixFolder CurrentQuavitixFolder
        {
            get
            {
                return currentQuavitixFolder;
            }
            set
            {
                if (value == null)
                {
                    currentQuavitixFolder = null;
                    treeView.SelectedNode = null;
                }
                else
                {
                    TreeNode[] treeNodes = treeView.Nodes.Find(value.FullNameEncoded, true);

                    if (treeNodes != null && treeNodes.Length > 0)
                    {
                        treeView.SelectedNode = treeNodes[0];
                        currentQuavitixFolder = value;
                    }
                    else
                    {
                        currentQuavitixFolder = null;
                        treeView.SelectedNode = null;
                    }
                }
            }
        }

        /// <summary>
        /// Read-only; it changes only through the paths that add, remove and delete nodes.
        /// </summary>
        public virtual int ProjectCount
        {
            get
            {
                return projectCount;
            }
        }

        /// <summary>
        /// Setting always clears the checked names, even when the mode does not change. CheckBoxes
        /// and SingleSelect strip the create, rename and delete items. Normal puts back only the
        /// missing items at their designer positions and gives every project node the project menu,
        /// which CreateProjectTreeNode withholds in the other modes.
        /// </summary>
        public virtual QuavitixProjectTreeViewModeEnum QuavitixProjectTreeViewMode
        {
            get
            {
                return quavitixProjectTreeViewMode;
            }
            set
            {
                stringCollectionCheckedProjectFullNames.Clear();
                quavitixProjectTreeViewMode = value;

                switch (quavitixProjectTreeViewMode)
                {
                    case QuavitixProjectTreeViewModeEnum.CheckBoxes:
                        // OwnerDrawText makes DrawNode fire, and that handler gives the drawing
                        // back to the system.
                        treeView.CheckBoxes = true;
                        treeView.AllowDrop = false;
                        treeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
                        contextMenuStripTreeView.Items.Remove(TreeView_newProjectToolStripMenuItem);
                        contextMenuStripTreeView.Items.Remove(TreeView_newFolderToolStripMenuItem);
                        contextMenuStripFolder.Items.Remove(Folder_newProjectToolStripMenuItem);
                        contextMenuStripFolder.Items.Remove(Folder_newFolderToolStripMenuItem);
                        contextMenuStripFolder.Items.Remove(Folder_renameFolderToolStripMenuItem);
                        contextMenuStripFolder.Items.Remove(Folder_deleteFolderToolStripMenuItem);
                        break;
                    case QuavitixProjectTreeViewModeEnum.Normal:
                        treeView.CheckBoxes = false;
                        treeView.AllowDrop = true;
                        treeView.DrawMode = TreeViewDrawMode.Normal;

                        if (!contextMenuStripTreeView.Items.Contains(TreeView_newProjectToolStripMenuItem))
                        {
                            // Indexes 0 and 1 restore the order set in InitializeComponent, where
                            // these two items come first.
                            contextMenuStripTreeView.Items.Insert(0, TreeView_newProjectToolStripMenuItem);
                        }
                        if (!contextMenuStripTreeView.Items.Contains(TreeView_newFolderToolStripMenuItem))
                        {
                            contextMenuStripTreeView.Items.Insert(1, TreeView_newFolderToolStripMenuItem);
                        }
                        if (!contextMenuStripFolder.Items.Contains(Folder_newProjectToolStripMenuItem))
                        {
                            // Positions 0 to 3 match the designer order of new project, new
                            // folder, rename and delete.
                            contextMenuStripFolder.Items.Insert(0, Folder_newProjectToolStripMenuItem);
                        }
                        if (!contextMenuStripFolder.Items.Contains(Folder_newFolderToolStripMenuItem))
                        {
                            contextMenuStripFolder.Items.Insert(1, Folder_newFolderToolStripMenuItem);
                        }
                        if (!contextMenuStripFolder.Items.Contains(Folder_renameFolderToolStripMenuItem))
                        {
                            contextMenuStripFolder.Items.Insert(2, Folder_renameFolderToolStripMenuItem);
                        }
                        if (!contextMenuStripFolder.Items.Contains(Folder_deleteFolderToolStripMenuItem))
                        {
                            contextMenuStripFolder.Items.Insert(3, Folder_deleteFolderToolStripMenuItem);
                        }

                        AssignContextmenuStripProject(treeView.Nodes);                     
                        break;
                    case QuavitixProjectTreeViewModeEnum.SingleSelect:
                        treeView.CheckBoxes = false;
                        treeView.AllowDrop = false;
                        treeView.DrawMode = TreeViewDrawMode.Normal;
                        contextMenuStripTreeView.Items.Remove(TreeView_newProjectToolStripMenuItem);
                        contextMenuStripTreeView.Items.Remove(TreeView_newFolderToolStripMenuItem);
                        contextMenuStripFolder.Items.Remove(Folder_newProjectToolStripMenuItem);
                        contextMenuStripFolder.Items.Remove(Folder_newFolderToolStripMenuItem);
                        contextMenuStripFolder.Items.Remove(Folder_renameFolderToolStripMenuItem);
                        contextMenuStripFolder.Items.Remove(Folder_deleteFolderToolStripMenuItem);
                        break;
                }
            }
        }

        /// <summary>
        /// Recurses through all levels; folder nodes keep the folder menu they received when they
        /// were created.
        /// </summary>
        private void AssignContextmenuStripProject(TreeNodeCollection treeNodeCollection)
        {
            foreach (TreeNode treeNode in treeNodeCollection)
            {
                if (!IsFolder(treeNode))
                {
                    treeNode.ContextMenuStrip = contextMenuStripProject;
                }

                AssignContextmenuStripProject(treeNode.Nodes);
            }
        }

        /// <summary>
        /// Write-only, and it acts only while checkboxes are on. It sets the top-level nodes, and
        /// AfterCheck carries the state down through each folder to every nested node and updates
        /// the checked names.
        /// </summary>
        public virtual bool CheckAll
        {
            set
            {
                if (treeView.CheckBoxes)
                {
                    foreach (TreeNode treeNode in treeView.Nodes)
                    {
                        treeNode.Checked = value;
                    }
                }
            }
        }

        /// <summary>
        /// The full name of the selected projects
        /// </summary>
        public virtual string[] CheckedProjectFullNames
        {
            get
            {
                // Returns a copy in checking order, so callers cannot change the internal list.
                string[] result = new string[stringCollectionCheckedProjectFullNames.Count];
                stringCollectionCheckedProjectFullNames.CopyTo(result, 0);
                return result;
            }
        }

        #endregion      

        #region designer methods

        /// <summary>
        /// Disposes the designer container, which holds the context menus, image list and timer
        /// created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the tree and three context menus and wires every tree and menu event to the
        /// handlers above. It also loads the four-image list and sets the auto-scroll timer to 200
        /// ms. The starting state matches Normal mode, with dropping allowed and every menu item
        /// present.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(QuavitixProjectTreeView));
            treeView = new TreeView();
            contextMenuStripTreeView = new ContextMenuStrip(components);
            TreeView_newProjectToolStripMenuItem = new ToolStripMenuItem();
            TreeView_newFolderToolStripMenuItem = new ToolStripMenuItem();
            TreeView_expandAllToolStripMenuItem = new ToolStripMenuItem();
            TreeView_collapseAllToolStripMenuItem = new ToolStripMenuItem();
            imageList = new ImageList(components);
            contextMenuStripFolder = new ContextMenuStrip(components);
            Folder_newProjectToolStripMenuItem = new ToolStripMenuItem();
            Folder_newFolderToolStripMenuItem = new ToolStripMenuItem();
            Folder_renameFolderToolStripMenuItem = new ToolStripMenuItem();
            Folder_deleteFolderToolStripMenuItem = new ToolStripMenuItem();
            Folder_expandAllToolStripMenuItem = new ToolStripMenuItem();
            Folder_collapseAllToolStripMenuItem = new ToolStripMenuItem();
            Folder_exportProjectToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStripProject = new ContextMenuStrip(components);
            Project_newFolderToolStripMenuItem = new ToolStripMenuItem();
            Project_renameProjectToolStripMenuItem = new ToolStripMenuItem();
            Project_deleteProjectToolStripMenuItem = new ToolStripMenuItem();
            Project_exportProjectToolStripMenuItem = new ToolStripMenuItem();
            timerAutoScroll = new Timer(components);
            contextMenuStripTreeView.SuspendLayout();
            contextMenuStripFolder.SuspendLayout();
            contextMenuStripProject.SuspendLayout();
            SuspendLayout();
            // 
            // treeView
            // 
            treeView.AllowDrop = true;
            treeView.BorderStyle = BorderStyle.None;
            treeView.ContextMenuStrip = contextMenuStripTreeView;
            resources.ApplyResources(treeView, "treeView");
            treeView.ImageList = imageList;
            treeView.Name = "treeView";
            treeView.AfterCheck += treeView_AfterCheck;
            treeView.AfterCollapse += treeView_AfterCollapse;
            treeView.AfterExpand += treeView_AfterExpand;
            treeView.DrawNode += treeView_DrawNode;
            treeView.ItemDrag += treeView_ItemDrag;
            treeView.BeforeSelect += treeView_BeforeSelect;
            treeView.AfterSelect += treeView_AfterSelect;
            treeView.NodeMouseClick += treeView_NodeMouseClick;
            treeView.NodeMouseDoubleClick += treeView_NodeMouseDoubleClick;
            treeView.DragDrop += treeView_DragDrop;
            treeView.DragEnter += treeView_DragEnter;
            treeView.DragOver += treeView_DragOver;
            treeView.KeyDown += treeView_KeyDown;
            // 
            // contextMenuStripTreeView
            // 
            contextMenuStripTreeView.Items.AddRange(new ToolStripItem[] { TreeView_newProjectToolStripMenuItem, TreeView_newFolderToolStripMenuItem, TreeView_expandAllToolStripMenuItem, TreeView_collapseAllToolStripMenuItem });
            contextMenuStripTreeView.Name = "contextMenuStripTreeView";
            resources.ApplyResources(contextMenuStripTreeView, "contextMenuStripTreeView");
            // 
            // TreeView_newProjectToolStripMenuItem
            // 
            TreeView_newProjectToolStripMenuItem.Name = "TreeView_newProjectToolStripMenuItem";
            resources.ApplyResources(TreeView_newProjectToolStripMenuItem, "TreeView_newProjectToolStripMenuItem");
            TreeView_newProjectToolStripMenuItem.Click += TreeView_newProjectToolStripMenuItem_Click;
            // 
            // TreeView_newFolderToolStripMenuItem
            // 
            TreeView_newFolderToolStripMenuItem.Name = "TreeView_newFolderToolStripMenuItem";
            resources.ApplyResources(TreeView_newFolderToolStripMenuItem, "TreeView_newFolderToolStripMenuItem");
            TreeView_newFolderToolStripMenuItem.Click += TreeView_newFolderToolStripMenuItem_Click;
            // 
            // TreeView_expandAllToolStripMenuItem
            // 
            TreeView_expandAllToolStripMenuItem.Name = "TreeView_expandAllToolStripMenuItem";
            resources.ApplyResources(TreeView_expandAllToolStripMenuItem, "TreeView_expandAllToolStripMenuItem");
            TreeView_expandAllToolStripMenuItem.Click += TreeView_expandAllToolStripMenuItem_Click;
            // 
            // TreeView_collapseAllToolStripMenuItem
            // 
            TreeView_collapseAllToolStripMenuItem.Name = "TreeView_collapseAllToolStripMenuItem";
            resources.ApplyResources(TreeView_collapseAllToolStripMenuItem, "TreeView_collapseAllToolStripMenuItem");
            TreeView_collapseAllToolStripMenuItem.Click += TreeView_collapseAllToolStripMenuItem_Click;
            // 
            // imageList
            // 
            imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, "folder.png");
            imageList.Images.SetKeyName(1, "folder_open.png");
            imageList.Images.SetKeyName(2, "internet.png");
            imageList.Images.SetKeyName(3, "internet_grey.png");
            // 
            // contextMenuStripFolder
            // 
            contextMenuStripFolder.Items.AddRange(new ToolStripItem[] { Folder_newProjectToolStripMenuItem, Folder_newFolderToolStripMenuItem, Folder_renameFolderToolStripMenuItem, Folder_deleteFolderToolStripMenuItem, Folder_expandAllToolStripMenuItem, Folder_collapseAllToolStripMenuItem, Folder_exportProjectToolStripMenuItem });
            contextMenuStripFolder.Name = "contextMenuStripFolder";
            resources.ApplyResources(contextMenuStripFolder, "contextMenuStripFolder");
            // 
            // Folder_newProjectToolStripMenuItem
            // 
            Folder_newProjectToolStripMenuItem.Name = "Folder_newProjectToolStripMenuItem";
            resources.ApplyResources(Folder_newProjectToolStripMenuItem, "Folder_newProjectToolStripMenuItem");
            Folder_newProjectToolStripMenuItem.Click += Folder_newProjectToolStripMenuItem_Click;
            // 
            // Folder_newFolderToolStripMenuItem
            // 
            Folder_newFolderToolStripMenuItem.Name = "Folder_newFolderToolStripMenuItem";
            resources.ApplyResources(Folder_newFolderToolStripMenuItem, "Folder_newFolderToolStripMenuItem");
            Folder_newFolderToolStripMenuItem.Click += Folder_newFolderToolStripMenuItem_Click;
            // 
            // Folder_renameFolderToolStripMenuItem
            // 
            Folder_renameFolderToolStripMenuItem.Name = "Folder_renameFolderToolStripMenuItem";
            resources.ApplyResources(Folder_renameFolderToolStripMenuItem, "Folder_renameFolderToolStripMenuItem");
            Folder_renameFolderToolStripMenuItem.Click += Folder_renameFolderToolStripMenuItem_Click;
            // 
            // Folder_deleteFolderToolStripMenuItem
            // 
            Folder_deleteFolderToolStripMenuItem.Name = "Folder_deleteFolderToolStripMenuItem";
            resources.ApplyResources(Folder_deleteFolderToolStripMenuItem, "Folder_deleteFolderToolStripMenuItem");
            Folder_deleteFolderToolStripMenuItem.Click += Folder_deleteFolderToolStripMenuItem_Click;
            // 
            // Folder_expandAllToolStripMenuItem
            // 
            Folder_expandAllToolStripMenuItem.Name = "Folder_expandAllToolStripMenuItem";
            resources.ApplyResources(Folder_expandAllToolStripMenuItem, "Folder_expandAllToolStripMenuItem");
            Folder_expandAllToolStripMenuItem.Click += Folder_expandAllToolStripMenuItem_Click;
            // 
            // Folder_collapseAllToolStripMenuItem
            // 
            Folder_collapseAllToolStripMenuItem.Name = "Folder_collapseAllToolStripMenuItem";
            resources.ApplyResources(Folder_collapseAllToolStripMenuItem, "Folder_collapseAllToolStripMenuItem");
            Folder_collapseAllToolStripMenuItem.Click += Folder_collapseAllToolStripMenuItem_Click;
            // 
            // Folder_exportProjectToolStripMenuItem
            // 
            Folder_exportProjectToolStripMenuItem.Name = "Folder_exportProjectToolStripMenuItem";
            resources.ApplyResources(Folder_exportProjectToolStripMenuItem, "Folder_exportProjectToolStripMenuItem");
            Folder_exportProjectToolStripMenuItem.Click += Folder_exportProjectToolStripMenuItem_Click;
            // 
            // contextMenuStripProject
            // 
            contextMenuStripProject.Items.AddRange(new ToolStripItem[] { Project_newFolderToolStripMenuItem, Project_renameProjectToolStripMenuItem, Project_deleteProjectToolStripMenuItem, Project_exportProjectToolStripMenuItem });
            contextMenuStripProject.Name = "contextMenuStripProject";
            resources.ApplyResources(contextMenuStripProject, "contextMenuStripProject");
            // 
            // Project_newFolderToolStripMenuItem
            // 
            Project_newFolderToolStripMenuItem.Name = "Project_newFolderToolStripMenuItem";
            resources.ApplyResources(Project_newFolderToolStripMenuItem, "Project_newFolderToolStripMenuItem");
            Project_newFolderToolStripMenuItem.Click += Project_newFolderToolStripMenuItem_Click;
            // 
            // Project_renameProjectToolStripMenuItem
            // 
            Project_renameProjectToolStripMenuItem.Name = "Project_renameProjectToolStripMenuItem";
            resources.ApplyResources(Project_renameProjectToolStripMenuItem, "Project_renameProjectToolStripMenuItem");
            Project_renameProjectToolStripMenuItem.Click += Project_renameProjectToolStripMenuItem_Click;
            // 
            // Project_deleteProjectToolStripMenuItem
            // 
            Project_deleteProjectToolStripMenuItem.Name = "Project_deleteProjectToolStripMenuItem";
            resources.ApplyResources(Project_deleteProjectToolStripMenuItem, "Project_deleteProjectToolStripMenuItem");
            Project_deleteProjectToolStripMenuItem.Click += Project_deleteProjectToolStripMenuItem_Click;
            // 
            // Project_exportProjectToolStripMenuItem
            // 
            Project_exportProjectToolStripMenuItem.Name = "Project_exportProjectToolStripMenuItem";
            resources.ApplyResources(Project_exportProjectToolStripMenuItem, "Project_exportProjectToolStripMenuItem");
            Project_exportProjectToolStripMenuItem.Click += Project_exportProjectToolStripMenuItem_Click;
            // 
            // timerAutoScroll
            // 
            timerAutoScroll.Interval = 200;
            timerAutoScroll.Tick += timerAutoScroll_Tick;
            // 
            // QuavitixProjectTreeView
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(treeView);
            Name = "QuavitixProjectTreeView";
            contextMenuStripTreeView.ResumeLayout(false);
            contextMenuStripFolder.ResumeLayout(false);
            contextMenuStripProject.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Win32 SendMessage from user32, used only by timerAutoScroll_Tick to post to the tree's
        /// window handle.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);
    }
}
