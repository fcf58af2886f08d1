namespace Quavitix.Crawler.Lib
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;

    /// <summary>
    /// One level of a project's full name: the chain of its folders, then the project itself.
    /// Encoded, a full name is one file name without extension: each level's name with every
    /// character but letters, digits, space, '-', '(' and ')' written as '_' and four hex digits,
    /// the levels joined by SEPARATOR, which an encoded name never holds.
    /// </summary>
    public class QuavitixFolder
    {
        public const char SEPARATOR = '~';

        private readonly Dictionary<string, QuavitixFolder> childFolderCollection = new Dictionary<string, QuavitixFolder>();
        private QuavitixFolder parentFolder;

        private QuavitixFolder(string fullNameEncoded, QuavitixFolder parentFolder)
        {
            FullNameEncoded = fullNameEncoded;
            this.parentFolder = parentFolder;
        }

        public string FullNameEncoded { get; private set; }

        public string NameDecoded
        {
            get { return DecodeName(GetEncodedBottomLevelFolder(FullNameEncoded)); }
        }

        /// <summary>True for the last level of a chain: a project.</summary>
        public bool IsBottomLevelFolder { get; private set; }

        /// <summary>The next levels, keyed by their encoded full names.</summary>
        public Dictionary<string, QuavitixFolder> ChildFolderCollection
        {
            get { return childFolderCollection; }
        }

        public QuavitixFolder RootFolder
        {
            get { return parentFolder == null ? this : parentFolder.RootFolder; }
        }

        public static string EncodeName(string name)
        {
            StringBuilder encoded = new StringBuilder();
            foreach (char c in name)
            {
                if (char.IsLetterOrDigit(c) || c == ' ' || c == '-' || c == '(' || c == ')')
                    encoded.Append(c);
                else
                    encoded.Append('_').Append(((int)c).ToString("X4", CultureInfo.InvariantCulture));
            }
            return encoded.ToString();
        }

        public static string DecodeName(string encodedName)
        {
            StringBuilder name = new StringBuilder();
            for (int i = 0; i < encodedName.Length; i++)
            {
                if (encodedName[i] == '_' && i + 4 < encodedName.Length)
                {
                    name.Append((char)int.Parse(encodedName.Substring(i + 1, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                    i += 4;
                }
                else
                {
                    name.Append(encodedName[i]);
                }
            }
            return name.ToString();
        }

        /// <summary>The encoded parents followed by the names, encoded here.</summary>
        public static string CombineFolderNames(string[] names, string[] encodedParents)
        {
            List<string> levels = new List<string>(encodedParents);
            foreach (string name in names)
                levels.Add(EncodeName(name));
            return string.Join(SEPARATOR.ToString(), levels.ToArray());
        }

        public static string GetEncodedBottomLevelFolder(string encodedFullName)
        {
            return encodedFullName.Substring(encodedFullName.LastIndexOf(SEPARATOR) + 1);
        }

        /// <summary>
        /// The chain of folders of an encoded full name, returned at its bottom level.
        /// </summary>
        public static QuavitixFolder CreateFolder(string encodedFullName)
        {
            QuavitixFolder folder = null;
            string fullName = null;
            foreach (string level in encodedFullName.Split(SEPARATOR))
            {
                fullName = fullName == null ? level : fullName + SEPARATOR + level;
                QuavitixFolder child = new QuavitixFolder(fullName, folder);
                if (folder != null) folder.childFolderCollection.Add(fullName, child);
                folder = child;
            }
            folder.IsBottomLevelFolder = true;
            return folder;
        }

        /// <summary>
        /// The root folders of the projects' files (directory and extension dropped), keyed by
        /// encoded full name, with every project's chain merged in.
        /// </summary>
        public static Dictionary<string, QuavitixFolder> CreateFolderTree(string[] projectFileNames)
        {
            Dictionary<string, QuavitixFolder> rootFolders = new Dictionary<string, QuavitixFolder>();
            foreach (string projectFileName in projectFileNames)
            {
                Merge(CreateFolder(Path.GetFileNameWithoutExtension(projectFileName)).RootFolder, rootFolders, null);
            }
            return rootFolders;
        }

        private static void Merge(QuavitixFolder folder, Dictionary<string, QuavitixFolder> folders, QuavitixFolder parent)
        {
            QuavitixFolder existing;
            if (!folders.TryGetValue(folder.FullNameEncoded, out existing))
            {
                folder.parentFolder = parent;
                folders.Add(folder.FullNameEncoded, folder);
                return;
            }
            foreach (QuavitixFolder child in folder.childFolderCollection.Values)
                Merge(child, existing.childFolderCollection, existing);
        }
    }
}
