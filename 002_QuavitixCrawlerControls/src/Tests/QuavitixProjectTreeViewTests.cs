/*
 * Exercises the project tree control through its private tree view and menu items. SetUp wires
 * each host event to log a line into hostCalls, and the create, rename and delete handlers also
 * return hostAgrees, so a test can refuse a change. Projects are named by encoded paths. Encoded
 * joins folder names into one string, ProjectFile wraps that in a /projects/ path ending in .qvx
 * for Populate and AddTreeNode, and Node finds a tree node by that encoded key. Message boxes are
 * answered Yes by the ModalAnswerer and their texts are kept for assertions. Every test starts
 * from four projects, three of them under Clients, with the tree fully expanded.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NUnit.Framework;
using Quavitix.Crawler.Lib;

namespace Quavitix.Crawler.Controls.Tests
{
	[TestFixture]
	public class QuavitixProjectTreeViewTests
	{
		private QuavitixProjectTreeView tree;
		private TreeView treeView;
		private Form host;
		private ModalAnswerer answerer;
		/// <summary>
		/// Every host event the control raised, in order, as short text lines that the tests
		/// compare against.
		/// </summary>
		private readonly List<string> hostCalls = new List<string>();
		/// <summary>
		/// The create, rename and delete handlers return this, so setting it to false makes the
		/// host refuse the change.
		/// </summary>
		private bool hostAgrees = true;

		/// <summary>
		/// With no encoded parents given, the plain names alone form the full name, top folder
		/// first, as FolderNamesEncodeIntoOneFileName checks.
		/// </summary>
		private static string Encoded(params string[] names)
		{
			return QuavitixFolder.CombineFolderNames(names, new string[0]);
		}

		private static string ProjectFile(params string[] names)
		{
			return "/projects/" + Encoded(names) + ".qvx";
		}

		private TreeNode Node(params string[] names)
		{
			// Find with searchAllChildren true matches node keys at every depth, so the key must
			// be the encoded full name; a missing node yields null, which tests use to assert that
			// something is gone.
			TreeNode[] found = treeView.Nodes.Find(Encoded(names), true);
			return found.Length > 0 ? found[0] : null;
		}

		private void Select(TreeNode node)
		{
			// Assigning SelectedNode raises the tree's selection events, so the control's handlers
			// and any BeforeSelectedProjectChanged veto run just as for a user click.
			treeView.SelectedNode = node;
		}

		private void Click(string menuItem)
		{
			// The item is looked up by its private field name and clicked, so its handler runs
			// without the context menu being shown.
			Ui.Click(tree, menuItem);
		}

		[SetUp]
		public void SetUp()
		{
			tree = new QuavitixProjectTreeView();
			host = Ui.Host(tree);
			treeView = Ui.Get<TreeView>(tree, "treeView");
			answerer = new ModalAnswerer { Answer = DialogResult.Yes };
			hostCalls.Clear();
			hostAgrees = true;
			// The handlers are attached before Populate, so the selection that Populate makes is
			// recorded as the first host call.
			tree.SelectedProjectChanged += (e, name) => hostCalls.Add("selected " + name);
			tree.CreateNewProjectFile += (project, name) => { hostCalls.Add("create " + name); return hostAgrees; };
			tree.RenameProjectFile += (from, to, wildCard) => { hostCalls.Add("rename " + from + " " + to + " " + wildCard); return hostAgrees; };
			tree.DeleteProjectFile += (name, wildCard) => { hostCalls.Add("delete " + name + " " + wildCard); return hostAgrees; };
			tree.ExportProjectFile += names => hostCalls.Add("export " + string.Join(",", names));
			// With true, the first listed project, Clients/Acme, ends up selected; the top-level
			// name holds a dot, a colon and spaces, which the encoding keeps out of the key.
			tree.Populate(new[] { ProjectFile("Clients", "Acme"), ProjectFile("Clients", "Old", "Gamma"), ProjectFile("Clients", "Beta"), ProjectFile("Site v1.2: home") }, true);
			treeView.ExpandAll();
		}

		[TearDown]
		public void TearDown()
		{
			// Stops the answerer's timer before the host form and the tree are disposed.
			answerer.Dispose();
			host.Dispose();
		}

		[Test]
		public void FolderNamesEncodeIntoOneFileName()
		{
			// The top name holds '.', ':' and spaces and the child holds '~' and '_', to show that
			// each part is encoded on its own.
			string encoded = Encoded("Site v1.2: home", "a~b_c");

			// The result becomes part of a file path with a .qvx extension, so none of these
			// characters may appear in it.
			Assert.That(encoded, Does.Not.Contain(".").And.Not.Contain(":").And.Not.Contain("/"));
			// Two names give exactly two parts around SEPARATOR, so the separator never occurs
			// inside an encoded name.
			Assert.AreEqual(2, encoded.Split(QuavitixFolder.SEPARATOR).Length);
			Assert.AreEqual(QuavitixFolder.EncodeName("a~b_c"), QuavitixFolder.GetEncodedBottomLevelFolder(encoded));
			// CreateFolder rebuilds the chain from the string: names decode back, the bottom one
			// is a project, and the root's children hold that same object under the full encoded
			// name.
			QuavitixFolder project = QuavitixFolder.CreateFolder(encoded);
			Assert.AreEqual("a~b_c", project.NameDecoded);
			Assert.IsTrue(project.IsBottomLevelFolder);
			Assert.AreEqual("Site v1.2: home", project.RootFolder.NameDecoded);
			Assert.AreSame(project, project.RootFolder.ChildFolderCollection[encoded]);
			// The second array takes already encoded parent names and the first takes plain ones;
			// both routes give the same string.
			Assert.AreEqual(encoded, QuavitixFolder.CombineFolderNames(new[] { "a~b_c" }, new[] { QuavitixFolder.EncodeName("Site v1.2: home") }));
		}

		[Test]
		public void PopulateSelectsCountsAndKeepsTheTreeRight()
		{
			// Four files were loaded, so the count is four; the folders Clients and Old don't
			// count.
			Assert.AreEqual(4, tree.ProjectCount);
			Assert.AreSame(Node("Clients", "Acme"), treeView.SelectedNode);
			Assert.AreEqual(new[] { "selected " + Encoded("Clients", "Acme") }, hostCalls);
			Assert.IsTrue(treeView.SelectedNode.NodeFont.Bold);
			// Node text is the decoded name, while the node's key is the encoded one.
			Assert.AreEqual("Site v1.2: home", Node("Site v1.2: home").Text);
			// Folder nodes carry true in Tag.
			Assert.AreEqual(true, Node("Clients", "Old").Tag);

			// Delta is inserted so the Clients children stay in text order, with the folder Old
			// sorted in among the projects.
			tree.AddTreeNode(ProjectFile("Clients", "Delta"), false, true);
			Assert.AreEqual(5, tree.ProjectCount);
			Assert.IsTrue(tree.TreeNodeExists(ProjectFile("Clients", "Delta")));
			Assert.AreEqual(new[] { "Acme", "Beta", "Delta", "Old" }, Texts(Node("Clients").Nodes));
			tree.RemoveTreeNode(ProjectFile("Clients", "Delta"));
			Assert.AreEqual(4, tree.ProjectCount);
			Assert.IsFalse(tree.TreeNodeExists(ProjectFile("Clients", "Delta")));

			// The handler returns true only for Beta, and the selection then stays where it was,
			// so true means cancel.
			tree.BeforeSelectedProjectChanged += name => name == Encoded("Clients", "Beta");
			Select(Node("Clients", "Beta"));
			Assert.AreNotSame(Node("Clients", "Beta"), treeView.SelectedNode);
			// Assigning CurrentQuavitixFolder selects the matching node; Gamma is not vetoed.
			tree.CurrentQuavitixFolder = QuavitixFolder.CreateFolder(Encoded("Clients", "Old", "Gamma"));
			Assert.AreSame(Node("Clients", "Old", "Gamma"), treeView.SelectedNode);
			Assert.AreEqual(Encoded("Clients", "Old", "Gamma"), tree.CurrentQuavitixFolder.FullNameEncoded);

			// This overload replaces the whole tree and selects the named file.
			tree.Populate(new[] { ProjectFile("One"), ProjectFile("Two") }, ProjectFile("Two"));
			Assert.AreEqual(2, tree.ProjectCount);
			Assert.AreSame(Node("Two"), treeView.SelectedNode);
		}

		/// <summary>
		/// Only direct children, in collection order.
		/// </summary>
		private static string[] Texts(TreeNodeCollection nodes)
		{
			List<string> texts = new List<string>();
			foreach (TreeNode node in nodes) texts.Add(node.Text);
			return texts.ToArray();
		}

		[Test]
		public void NewProjectsAndFoldersFromTheMenus()
		{
			// Every request answers Zeta, so the same name is made once under Clients and once at
			// the top level.
			tree.RequestNewProject += () => new QuavitixProject("Zeta");
			string folderName = "Archive";
			// The lambda reads folderName when it runs, so changing the variable before a click
			// sets the next folder's name.
			tree.RequestNewFolderName += () => folderName;

			Select(Node("Clients"));
			Click("Folder_newProjectToolStripMenuItem");
			Click("TreeView_newProjectToolStripMenuItem");
			Click("TreeView_newFolderToolStripMenuItem");
			Select(Node("Clients", "Old", "Gamma"));
			folderName = "Later";
			// From a project node, the new folder goes beside the project, inside its parent
			// folder Old.
			Click("Project_newFolderToolStripMenuItem");
			Select(Node("Clients"));
			folderName = "Old";
			// Clients already has a folder Old, so this one is refused with a message naming it.
			Click("Folder_newFolderToolStripMenuItem");

			Assert.IsNotNull(Node("Clients", "Zeta"));
			Assert.IsNotNull(Node("Zeta"));
			Assert.AreEqual(true, Node("Archive").Tag);
			Assert.AreEqual(true, Node("Clients", "Old", "Later").Tag);
			// Four loaded projects plus the two Zeta projects; new folders don't count.
			Assert.AreEqual(6, tree.ProjectCount);
			Assert.Contains("create " + Encoded("Clients", "Zeta"), hostCalls);
			Assert.AreEqual(1, answerer.Messages.Count);
			Assert.That(answerer.Messages[0], Does.Contain("Old"));

			// With the host refusing, no new project is added and the count stays at six.
			hostAgrees = false;
			Select(Node("Clients"));
			Click("Folder_newProjectToolStripMenuItem");
			Assert.AreEqual(6, tree.ProjectCount);
		}

		[Test]
		public void RenameProjectsAndFolders()
		{
			string newName = "Acme Ltd";
			// The handler is passed whether the node is a project and its current name; it ignores
			// both and returns newName as read at call time.
			tree.RequestRename += (isProject, current) => newName;

			Select(Node("Clients", "Acme"));
			Click("Project_renameProjectToolStripMenuItem");
			Assert.AreEqual("Acme Ltd", Node("Clients", "Acme Ltd").Text);
			// Renaming the selected project moves CurrentQuavitixFolder to the new full name.
			Assert.AreEqual(Encoded("Clients", "Acme Ltd"), tree.CurrentQuavitixFolder.FullNameEncoded);

			newName = "Customers";
			Select(Node("Clients"));
			// Renaming a folder carries its whole subtree along, and the host sees a folder rename
			// with wildcard True.
			Click("Folder_renameFolderToolStripMenuItem");
			Assert.IsNull(Node("Clients"));
			Assert.IsNotNull(Node("Customers", "Old", "Gamma"));
			Assert.Contains("rename " + Encoded("Clients") + " " + Encoded("Customers") + " True", hostCalls);

			// With the host refusing, the project keeps its old name.
			hostAgrees = false;
			newName = "Refused";
			Select(Node("Customers", "Beta"));
			Click("Project_renameProjectToolStripMenuItem");
			Assert.IsNotNull(Node("Customers", "Beta"));
			Assert.IsNull(Node("Customers", "Refused"));
		}

		[Test]
		public void DeleteKeepsAtLeastOneProject()
		{
			Select(Node("Clients", "Old"));
			// Deleting Old removes Gamma with it, 4 to 3, and the host gets the folder name with
			// wildcard True.
			Click("Folder_deleteFolderToolStripMenuItem");
			Assert.AreEqual(3, tree.ProjectCount);
			Assert.Contains("delete " + Encoded("Clients", "Old") + " True", hostCalls);

			Select(Node("Clients", "Beta"));
			// Calls the KeyDown handler directly; Delete on a selected project removes it as the
			// menu item does.
			Ui.Call(tree, "treeView_KeyDown", treeView, new KeyEventArgs(Keys.Delete));
			Assert.IsNull(Node("Clients", "Beta"));
			Assert.AreEqual(2, tree.ProjectCount);

			Select(Node("Clients"));
			hostAgrees = false;
			// Refused deletes keep the folder, the project and the count.
			Click("Folder_deleteFolderToolStripMenuItem");
			Assert.IsNotNull(Node("Clients"));
			Select(Node("Site v1.2: home"));
			Click("Project_deleteProjectToolStripMenuItem");
			Assert.IsNotNull(Node("Site v1.2: home"));
			Assert.AreEqual(2, tree.ProjectCount);

			hostAgrees = true;
			// Site is still selected, so this removes it and leaves Acme as the only project.
			Click("Project_deleteProjectToolStripMenuItem");
			Select(Node("Clients", "Acme"));
			Select(Node("Clients"));
			// Deleting Clients would remove the last project, so it is refused with a message and
			// the count stays at one.
			Click("Folder_deleteFolderToolStripMenuItem");
			Assert.AreEqual(1, tree.ProjectCount);
			Select(Node("Clients", "Acme"));
			// Deleting the last project itself is refused the same way.
			Click("Project_deleteProjectToolStripMenuItem");
			Assert.AreEqual(1, tree.ProjectCount);
			// The match leaves out the first letter, so it holds whether the text says "At" or
			// "at".
			Assert.That(answerer.Messages[answerer.Messages.Count - 2], Does.Contain("t least one project"));
			Assert.That(answerer.Messages[answerer.Messages.Count - 1], Does.Contain("t least one project"));
		}

		/// <summary>
		/// DragEventArgs carries screen coordinates, so the point is converted from client space.
		/// It aims at a node's left edge and vertical middle, or for a null destination near the
		/// bottom-left of the client area, below the last node.
		/// </summary>
		private void Drop(TreeNode node, TreeNode destination)
		{
			// Expanding first gives every node real bounds after earlier moves.
			treeView.ExpandAll();
			Point target = destination == null
				? new Point(5, treeView.ClientSize.Height - 5)
				: new Point(destination.Bounds.X + 2, destination.Bounds.Y + destination.Bounds.Height / 2);
			Point screen = treeView.PointToScreen(target);
			// The data object carries the TreeNode itself, with Move both allowed and chosen.
			Ui.Call(tree, "treeView_DragDrop", treeView, new DragEventArgs(new DataObject(node), 0, screen.X, screen.Y, DragDropEffects.Move, DragDropEffects.Move));
		}

		[Test]
		public void DragAndDropMovesProjectsAndFolders()
		{
			Timer autoScroll = Ui.Get<Timer>(tree, "timerAutoScroll");
			// Switched on by hand to check that a drop stops it.
			autoScroll.Enabled = true;
			Drop(Node("Site v1.2: home"), Node("Clients", "Old"));
			Assert.IsNotNull(Node("Clients", "Old", "Site v1.2: home"));
			Assert.IsFalse(autoScroll.Enabled);
			// Dropping onto a project, Acme, puts Gamma into that project's folder, Clients.
			Drop(Node("Clients", "Old", "Gamma"), Node("Clients", "Acme"));
			Assert.IsNotNull(Node("Clients", "Gamma"));
			// A drop on empty space moves Old and its contents to the top level, which the host
			// sees as a folder rename with wildcard True.
			Drop(Node("Clients", "Old"), null);
			Assert.IsNotNull(Node("Old", "Site v1.2: home"));
			Assert.Contains("rename " + Encoded("Clients", "Old") + " " + Encoded("Old") + " True", hostCalls);

			// A folder dropped onto a node inside itself stays where it is.
			Drop(Node("Clients"), Node("Clients", "Acme"));
			Assert.IsNotNull(Node("Clients", "Acme"));
			// Old now already holds a Gamma, so the next drop is refused and Clients/Gamma stays.
			tree.AddTreeNode(ProjectFile("Old", "Gamma"), false, false);
			Drop(Node("Clients", "Gamma"), Node("Old"));
			Assert.IsNotNull(Node("Clients", "Gamma"));
			// One message box was shown across all the drops in this test.
			Assert.AreEqual(1, answerer.Messages.Count);

			List<string> asked = new List<string>();
			tree.BeforeNodeDragged += (name, text) => { asked.Add(name); return false; };
			Select(Node("Clients", "Acme"));
			// Beta is dragged while Acme is selected; the handler is asked with the dragged node's
			// encoded name.
			Ui.Call(tree, "treeView_ItemDrag", treeView, new ItemDragEventArgs(MouseButtons.Left, Node("Clients", "Beta")));
			Assert.AreEqual(new[] { Encoded("Clients", "Beta") }, asked);
		}

		[Test]
		public void ExportProjectOrFolder()
		{
			Select(Node("Clients", "Beta"));
			Click("Project_exportProjectToolStripMenuItem");
			Select(Node("Clients"));
			// A folder export passes every project below it, subfolders included, in one call, in
			// the order they were loaded.
			Click("Folder_exportProjectToolStripMenuItem");

			Assert.Contains("export " + Encoded("Clients", "Beta"), hostCalls);
			Assert.Contains("export " + string.Join(",", Encoded("Clients", "Acme"), Encoded("Clients", "Old", "Gamma"), Encoded("Clients", "Beta")), hostCalls);
		}

		[Test]
		public void ModesChangeTheMenusAndCheckBoxesTickSubtrees()
		{
			ContextMenuStrip folderMenu = Ui.Get<ContextMenuStrip>(tree, "contextMenuStripFolder");
			// CheckAll ticks every project; unticking a folder then unticks its whole subtree,
			// leaving only the top-level project.
			tree.QuavitixProjectTreeViewMode = QuavitixProjectTreeView.QuavitixProjectTreeViewModeEnum.CheckBoxes;
			tree.CheckAll = true;
			Assert.AreEqual(4, tree.CheckedProjectFullNames.Length);
			Node("Clients").Checked = false;
			Assert.AreEqual(new[] { Encoded("Site v1.2: home") }, tree.CheckedProjectFullNames);
			// CheckBoxes mode trims the folder menu to three items; Normal mode restores seven,
			// with New project first.
			Assert.AreEqual(3, folderMenu.Items.Count);

			tree.QuavitixProjectTreeViewMode = QuavitixProjectTreeView.QuavitixProjectTreeViewModeEnum.SingleSelect;
			// Leaving CheckBoxes mode turns the boxes off, so no project counts as checked.
			Assert.AreEqual(0, tree.CheckedProjectFullNames.Length);
			Assert.IsFalse(treeView.CheckBoxes);
			tree.QuavitixProjectTreeViewMode = QuavitixProjectTreeView.QuavitixProjectTreeViewModeEnum.Normal;
			Assert.AreEqual(7, folderMenu.Items.Count);
			Assert.AreEqual("New project", folderMenu.Items[0].Text);
		}
	}
}
