/*
 * Main chooses one branch from the first argument and the argument count, calls one library in
 * that branch, and returns 0. When nothing matches, it prints the usage line and returns 2. The
 * controls branch opens a form that links a project tree, three editor tabs and a searchable log.
 * The tree raises events for new, delete, rename and export. The handlers here answer them with
 * text prompts, with file work on the .qvx files of one folder, or with a log line. A project's
 * file there is its full name plus the extension, and each change is written to the log.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.UserSkins;
using Quavitix.Crawler.Controls;
using Quavitix.Crawler.Controls.SchedulerEditor;
using Quavitix.Crawler.Lib;
using Quavitix.Crypto;
using Quavitix.Lib;
using Quavitix.YouTube;

namespace Quavitix.Example
{
    /// <summary>
    /// Starts the four libraries as a host program would: skins, encrypt TEXT, decrypt TEXT,
    /// youtube ID..., controls PROJECTS_DIR.
    /// </summary>
    static class Program
    {
        const string ProjectExtension = ".qvx";

        /// <summary>
        /// WinForms controls and the modal dialogs opened by the controls command need a
        /// single-threaded apartment on the main thread.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // With no arguments the command is empty, so it matches no branch and ends in the
            // usage message with exit code 2.
            string command = args.Length > 0 ? args[0] : string.Empty;
            if (command == "skins")
            {
                // The first two entries of SkinInfo1 are read, so it must hold at least two: the
                // first is printed as the skin name and the second as the resource prefix.
                string[] info = new QuavitixSkins().SkinInfo1;
                Console.WriteLine("Skin name: " + info[0]);
                Console.WriteLine("Resource prefix: " + info[1]);
            }
            else if (command == "encrypt" && args.Length == 2)
            {
                // Only exactly two arguments reach here, so text with spaces must be passed quoted
                // as one argument; "encrypt a b" has three arguments and falls through to the
                // usage message.
                Console.WriteLine(CipherUtil.EncryptString(args[1]));
            }
            else if (command == "decrypt" && args.Length == 2)
            {
                Console.WriteLine(CipherUtil.DecryptString(args[1]));
            }
            else if (command == "youtube" && args.Length > 1)
            {
                YouTube.YouTube yt = new YouTube.YouTube(5000);
                // Each ID after the command is handled on its own: its active flag is printed
                // first, then its details, and a null details result prints a line instead of
                // stopping the loop.
                for (int i = 1; i < args.Length; i++)
                {
                    Console.WriteLine(args[i] + ": active " + yt.IsActive(args[i]));
                    YouTube.YouTube.VideoInfo vi = yt.GetDetails(args[i]);
                    if (vi == null)
                        Console.WriteLine("  no clip found");
                    else
                        Console.WriteLine("  {0} | {1} | published {2:u} | {3} s | rating {4} | {5}", vi.title, vi.description, vi.publicationDate.ToUniversalTime(), vi.durationInSecs, vi.rating, vi.thumbnailUrl);
                }
            }
            else if (command == "controls" && args.Length == 2 && Directory.Exists(args[1]))
            {
                // The folder is checked to exist before the form opens, and is made absolute so
                // that the title and every file path built from it are full paths. Application.Run
                // blocks until the form closes, after which Main returns 0.
                Application.Run(new ControlsForm(Path.GetFullPath(args[1])));
            }
            else
            {
                Console.Error.WriteLine("usage: QuavitixExample.exe skins | encrypt TEXT | decrypt TEXT | youtube ID... | controls PROJECTS_DIR");
                return 2;
            }
            return 0;
        }

        /// <summary>The crawler's controls on one form, doing the project files' work in one folder.</summary>
        class ControlsForm : Form
        {
            readonly string projectsDir;
            readonly QuavitixProjectTreeView tree = new QuavitixProjectTreeView();
            readonly LogListView log = new LogListView();
            readonly TextBox findText = new TextBox();

            public ControlsForm(string projectsDir)
            {
                this.projectsDir = projectsDir;
                Text = "Quavitix crawler controls - " + projectsDir;
                Size = new Size(1000, 700);

                TabControl tabs = new TabControl { Dock = DockStyle.Fill };
                AddTab(tabs, "Proxies", new ProxyEditor());
                AddTab(tabs, "Soft 404", new Soft404Control());
                AddTab(tabs, "Protected pages", new ProctedPageListView());
                Button find = new Button { Text = "Find", Dock = DockStyle.Right };
                Button scheduler = new Button { Text = "Scheduler...", Dock = DockStyle.Right, Width = 100 };
                findText.Dock = DockStyle.Fill;
                find.Click += delegate { Find(); };
                scheduler.Click += delegate { OpenScheduler(); };
                Panel logBar = new Panel { Dock = DockStyle.Top, Height = 24 };
                // Docking lays out a collection from its last control back to its first, so
                // scheduler takes the right edge first, find sits to its left, and findText fills
                // what remains.
                logBar.Controls.AddRange(new Control[] { findText, find, scheduler });
                Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 220 };
                log.Dock = DockStyle.Fill;
                // logBar, added last, docks to the top first, and log fills the space below it.
                bottom.Controls.AddRange(new Control[] { log, logBar });
                tree.Dock = DockStyle.Left;
                tree.Width = 260;
                // By the same rule, bottom takes the full width along the bottom edge, the tree
                // takes the left side of the area above it, and tabs, first in the array, fills
                // the rest; reordering this array changes the layout.
                Controls.AddRange(new Control[] { tabs, tree, bottom });

                tree.SelectedProjectChanged += (e, name) => Log("Project selected: " + name);
                // Prompt gives null on Cancel and trimmed text on OK, so a cancelled or blank
                // entry, such as three spaces trimmed to empty, returns null instead of a project.
                tree.RequestNewProject += () => { string name = Prompt("New project", ""); return string.IsNullOrEmpty(name) ? null : new QuavitixProject(name); };
                // Unlike the new-project handler, these pass the prompt's result through
                // unchanged, so the tree can receive an empty string for a blank OK as well as
                // null for Cancel.
                tree.RequestNewFolderName += () => Prompt("New folder", "");
                tree.RequestRename += (isProject, current) => Prompt(isProject ? "Rename project" : "Rename folder", current);
                tree.CreateNewProjectFile += CreateProjectFile;
                tree.DeleteProjectFile += DeleteProjectFiles;
                tree.RenameProjectFile += RenameProjectFiles;
                tree.ExportProjectFile += names => Log("Exported: " + string.Join(", ", names));
                // The tree is filled with the full paths of the folder's .qvx files.
                tree.Populate(Directory.GetFiles(projectsDir, "*" + ProjectExtension), true);
            }

            static void AddTab(TabControl tabs, string text, Control control)
            {
                TabPage page = new TabPage(text);
                control.Dock = DockStyle.Fill;
                page.Controls.Add(control);
                tabs.TabPages.Add(page);
            }

            void Log(string message)
            {
                // Each entry gets the local time as year-first text, the message, and an empty
                // third value.
                log.IlvMain.Add(new LogItem(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), message, string.Empty));
            }

            void Find()
            {
                ISearchable search = log;
                SearchableFindResult result = search.FindValue(findText.Text, false, false, false);
                // When the first search reports Success_Circular, it runs again with the last flag
                // set to true. Only a plain Success from whichever search ran last counts as
                // found; any other result, including a second Success_Circular, shows the
                // not-found box.
                if (result.result == SearchableResult.Success_Circular)
                    result = search.FindValue(findText.Text, false, false, true);
                if (result.result != SearchableResult.Success)
                    MessageBox.Show(this, "\"" + findText.Text + "\" was not found.", "Find");
            }

            string ProjectPath(string fullName)
            {
                // For example, with the projects folder D:\Work and the full name Alpha, the path
                // is D:\Work\Alpha.qvx.
                return Path.Combine(projectsDir, fullName + ProjectExtension);
            }

            /// <summary>A project's file, or for a folder every file in it.</summary>
            string[] ProjectPaths(string fullName, bool useWildCard)
            {
                // With the wildcard, the pattern is the folder's full name, the separator, any
                // text and the extension, so every project file whose name begins with that folder
                // prefix is returned, or an empty array when there is none. Without the wildcard,
                // the single path is returned whether or not the file exists.
                return useWildCard ? Directory.GetFiles(projectsDir, fullName + QuavitixFolder.SEPARATOR + "*" + ProjectExtension) : new[] { ProjectPath(fullName) };
            }

            bool CreateProjectFile(QuavitixProject project, string fullName)
            {
                // An existing file of the same name is overwritten with an empty one. True is
                // returned whenever the write succeeds; a failing write throws instead of
                // returning false.
                File.WriteAllText(ProjectPath(fullName), string.Empty);
                Log("Project created: " + fullName);
                return true;
            }

            bool DeleteProjectFiles(string fullName, bool useWildCard)
            {
                // File.Delete does nothing for a missing file, so deleting a project whose file is
                // already gone still logs and returns true.
                foreach (string file in ProjectPaths(fullName, useWildCard))
                    File.Delete(file);
                Log("Deleted: " + fullName);
                return true;
            }

            bool RenameProjectFiles(string fullName, string newFullName, bool useWildCard)
            {
                foreach (string file in ProjectPaths(fullName, useWildCard))
                    File.Move(file, Path.Combine(projectsDir, newFullName + Path.GetFileName(file).Substring(fullName.Length)));
                Log("Renamed or moved: " + fullName + " to " + newFullName);
                return true;
            }

            string Prompt(string title, string text)
            {
                // The prompt is modal over this form and is disposed on leaving. Enter acts as OK
                // and Escape as Cancel through the accept and cancel buttons, and closing the box
                // also counts as Cancel and gives null.
                using (Form prompt = new Form { Text = title, Size = new Size(320, 110), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
                {
                    TextBox box = new TextBox { Text = text, Location = new Point(10, 10), Width = 285 };
                    Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(139, 40) };
                    Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(220, 40) };
                    prompt.Controls.AddRange(new Control[] { box, ok, cancel });
                    prompt.AcceptButton = ok;
                    prompt.CancelButton = cancel;
                    return prompt.ShowDialog(this) == DialogResult.OK ? box.Text.Trim() : null;
                }
            }

            void OpenScheduler()
            {
                string[] projects = Directory.GetFiles(projectsDir, "*" + ProjectExtension);
                // With no current folder in the tree, the scheduler gets null; otherwise it gets
                // the path built from the folder's encoded full name, which is not checked to
                // exist.
                string current = tree.CurrentQuavitixFolder == null ? null : ProjectPath(tree.CurrentQuavitixFolder.FullNameEncoded);
                // The using block disposes the viewer once its modal dialog closes.
                using (SchedViewer viewer = new SchedViewer(projectsDir, projects, current))
                    viewer.ShowDialog(this);
            }
        }

        /// <summary>The program's scheduler: New and Edit open the wizard for its projects.</summary>
        class SchedViewer : QuavitixSchedViewer
        {
            public SchedViewer(string commonAppDir, string[] projects, string currentProject)
                : base(commonAppDir, projects, currentProject, new QuavitixVersion())
            {
            }

            protected override QuavitixSchedWizard GetWizard()
            {
                // Each call builds a new wizard from the base class's project file list and
                // current project.
                return new QuavitixSchedWizard(projectFilenames, currentProj);
            }
        }
    }
}
