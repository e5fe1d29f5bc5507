/*
 * Keeps one static, flat table of key store files for the key disk view. Each root file is
 * followed by the files packed in it, and they are linked through Parent and Children one level
 * deep. Selection is held per entry as a nullable bool, with helpers that flip a root together
 * with its children, set every entry at once and work out the state of a select-all box. Selected
 * entries feed the merge: CollectInformationAboutMergedKeyDisk sorts them for display, and
 * MergeKeyDisk zips their files into one archive. InstallationKeyInfo and RuntimeLicenseInfo keep
 * their own static tables for chosen files, keyed by the source entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using torneTec.SessionManagerGUI.FileAccessor;
using torneTec.SessionManagerGUI.LicenseKeyStore;
using torneTec.SessionManagerGUI.UserMessages;

namespace torneTec.SessionManagerGUI.LicenseInfoView
{
    /// <summary>
    /// A file of the key store in the key disk tree: a root file or a file packed in one.
    /// The annotation is kept in a "&lt;file&gt;.annotation" file beside it.
    /// </summary>
    public class KeyDiskViewModel
    {
        /// <summary>
        /// Shared by all instances and bound by the view. Add appends entries and Clear removes
        /// them.
        /// </summary>
        private static readonly ObservableCollection<KeyDiskViewModel> table = new ObservableCollection<KeyDiskViewModel>();
        /// <summary>
        /// Counter behind Id. It is pre-incremented, so the first entry gets 1 and 0 stays free to
        /// mean "no parent" in ParentId.
        /// </summary>
        private static int nextId;

        private KeyDiskViewModel(KeyStoreItem item, KeyDiskViewModel parent)
        {
            Item = item;
            Parent = parent;
            Id = ++nextId;
            IsSelected = false;
            string annotationFile = AnnotationFile;
            // The annotation is loaded once, at creation. A missing side file gives an empty
            // string, and later changes reach disk only through SaveChangesToDisk.
            Annotation = File.Exists(annotationFile) ? File.ReadAllText(annotationFile) : string.Empty;
        }

        public static ObservableCollection<KeyDiskViewModel> Table { get { return table; } }

        public KeyStoreItem Item { get; private set; }

        public KeyDiskViewModel Parent { get; private set; }

        public List<KeyDiskViewModel> Children { get; } = new List<KeyDiskViewModel>();

        public bool IsRoot { get { return Parent == null; } }

        public int Id { get; private set; }

        public int ParentId { get { return Parent == null ? 0 : Parent.Id; } }

        /// <summary>
        /// Nullable so a tri-state check box can bind to it. Every "== true" test in this class
        /// reads null as not selected.
        /// </summary>
        public bool? IsSelected { get; set; }

        /// <summary>
        /// Only root rows can be ticked directly. Packed files follow their root through
        /// InvertSelected.
        /// </summary>
        public bool IsSelectionEditable { get { return IsRoot; } }

        public string FileName { get { return Item.LocalFullPath.Name; } }

        public string Path { get { return Item.LocalFullPath.FullName; } }

        public DateTime Date { get { return Item.LocalFullPath.LastWriteTime; } }

        public string Kind { get { return Item.Kind.ToString(); } }

        public string Annotation { get; set; }

        public string Releases { get; private set; }

        public string Dongles { get; private set; }

        /// <summary>
        /// For C:\keys\a.lic the annotation lives in C:\keys\a.lic.annotation.
        /// </summary>
        private string AnnotationFile { get { return Item.LocalFullPath.FullName + ".annotation"; } }

        internal static void Add(KeyStoreItem item)
        {
            var root = new KeyDiskViewModel(item, null);
            table.Add(root);
            // A file with no packed contents adds just its root row. Children are added straight
            // after their root, so the table runs root, its children, then the next root.
            if (item.Items != null)
            {
                foreach (KeyStoreItem child in item.Items.Item)
                {
                    var model = new KeyDiskViewModel(child, root);
                    root.Children.Add(model);
                    table.Add(model);
                }
            }
        }

        /// <summary>
        /// Shows the dongle numbers of the licences a licence file holds.
        /// </summary>
        internal static void AddDisplayInfo(KeyDiskViewModel model)
        {
            if (model.Item.Kind == FileKind.RuntimeFile)
            {
                var accessor = new RuntimeLicenseFileAccessor();
                if (accessor.TryLoad(model.Path))
                {
                    // Empty dongle numbers are dropped and repeats removed: items with dongles
                    // "123", "", "123", "456" give "123, 456". Versions are only de-duplicated. If
                    // the file is not a runtime file or fails to load, Dongles and Releases stay
                    // null.
                    model.Dongles = string.Join(", ", accessor.RuntimeLicenseItems.Select(i => i.DongleNumber).Where(d => d.Length > 0).Distinct());
                    model.Releases = string.Join(", ", accessor.RuntimeLicenseItems.Select(i => i.Version).Distinct());
                }
            }
        }

        /// <summary>
        /// Removes the item from the tree; a root item also leaves the key store.
        /// </summary>
        internal static void Clear(KeyDiskViewModel model)
        {
            // Only this entry leaves the table. Child entries stay unless they are passed in as
            // well, for example from the list CollectTreeNodes returns.
            table.Remove(model);
            if (model.IsRoot)
            {
                KeyStore.Instance.Remove(model.Item);
            }
        }

        /// <summary>
        /// Lists the children first and the node itself last. Add never gives child entries
        /// children of their own, so one level covers the whole tree.
        /// </summary>
        internal static List<KeyDiskViewModel> CollectTreeNodes(KeyDiskViewModel model)
        {
            var nodes = new List<KeyDiskViewModel>(model.Children);
            nodes.Add(model);
            return nodes;
        }

        internal static void InvertSelected(KeyDiskViewModel root)
        {
            // A null or false root becomes true, and a true one becomes false. Every child then
            // copies the root's new value, so a partly ticked tree ends fully ticked.
            root.IsSelected = !(root.IsSelected == true);
            foreach (var child in root.Children)
            {
                child.IsSelected = root.IsSelected;
            }
        }

        internal static void UpdateKeyDiskViewModel(bool? isSelected)
        {
            // A null value, as an indeterminate select-all box sends, changes nothing. True or
            // false is written to every entry, roots and children alike.
            if (isSelected.HasValue)
            {
                foreach (var model in table)
                {
                    model.IsSelected = isSelected;
                }
            }
        }

        /// <summary>
        /// Returns the value a select-all box should show after model changes to newValue: true if
        /// every root is selected, false if none is, null otherwise. newValue is used in place of
        /// model's own IsSelected, which may not hold the change yet. Example: with roots A true
        /// and B false, B moving to true gives true. With no roots both tests pass and the result
        /// is true.
        /// </summary>
        internal static bool? UpdateSelectAllKeyDisks(KeyDiskViewModel model, bool? oldValue, bool? newValue)
        {
            var roots = table.Where(m => m.IsRoot).ToList();
            bool all = roots.All(m => (m == model ? newValue : m.IsSelected) == true);
            bool none = roots.All(m => (m == model ? newValue : m.IsSelected) != true);
            return all ? true : none ? (bool?)false : null;
        }

        internal static void SetAnnotationForSelected(string annotation)
        {
            // Selected child entries also get the annotation and a side file of their own.
            foreach (var model in table.Where(m => m.IsSelected == true))
            {
                model.Annotation = annotation;
                model.SaveChangesToDisk();
            }
        }

        internal void SaveChangesToDisk()
        {
            // A null annotation is written as an empty file, so the next load reads an empty
            // string.
            File.WriteAllText(AnnotationFile, Annotation ?? string.Empty);
        }

        /// <summary>
        /// Sorts the selected files: licence files to merge, and the licence and key files that
        /// stand alone (selected without their packed file).
        /// </summary>
        internal static void CollectInformationAboutMergedKeyDisk(out int count, out List<string> licensesToMerge, out List<string> standaloneRuntimeLicenses, out List<string> standaloneInstallationKeys)
        {
            // count covers every selected entry, including key files packed inside another file,
            // which land in none of the three lists.
            var selected = table.Where(m => m.IsSelected == true).ToList();
            count = selected.Count;
            // Runtime files inside a packed file are to be merged, while runtime and key files
            // selected at root level stand alone. The lists hold file names only, not paths.
            licensesToMerge = selected.Where(m => m.Item.Kind == FileKind.RuntimeFile && !m.IsRoot).Select(m => m.FileName).ToList();
            standaloneRuntimeLicenses = selected.Where(m => m.Item.Kind == FileKind.RuntimeFile && m.IsRoot).Select(m => m.FileName).ToList();
            standaloneInstallationKeys = selected.Where(m => m.Item.Kind == FileKind.KeyFile && m.IsRoot).Select(m => m.FileName).ToList();
        }

        /// <summary>
        /// Packs the selected licence and key files into one key disk file (zip).
        /// </summary>
        internal static bool MergeKeyDisk(string fileName)
        {
            try
            {
                // ZipFile.Open in Create mode fails if the file already exists, so any earlier
                // file of that name is removed first. File.Delete does nothing when no such file
                // exists.
                File.Delete(fileName);
                using (ZipArchive archive = ZipFile.Open(fileName, ZipArchiveMode.Create))
                {
                    // Roots and packed files both qualify as long as they are selected and of
                    // runtime or key kind. Each is stored flat under its file name.
                    foreach (var model in table.Where(m => m.IsSelected == true && (m.Item.Kind == FileKind.RuntimeFile || m.Item.Kind == FileKind.KeyFile)))
                    {
                        archive.CreateEntryFromFile(model.Path, model.FileName);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, from the delete to writing an entry, is logged and reported as
                // false instead of thrown.
                MessageHandler.Instance.WriteExceptionToLog("Merging the key disk failed: " + fileName, ex, true);
                return false;
            }
        }
    }

    /// <summary>
    /// An installation key file chosen for the merged key disk: "Name=Value" lines.
    /// </summary>
    public class InstallationKeyInfo
    {
        private static readonly ObservableCollection<InstallationKeyInfo> table = new ObservableCollection<InstallationKeyInfo>();
        private readonly Dictionary<string, string> values;

        private InstallationKeyInfo(KeyDiskViewModel source)
        {
            Source = source;
            // Parses "Name=Value" lines: the name is the text before the first '=' and the value
            // is everything after it, both trimmed, so "Version = 2.1=b" maps Version to "2.1=b".
            // Lines without '=' are ignored, and for a repeated name the first line wins.
            values = File.ReadAllLines(source.Path).Where(l => l.Contains("=")).GroupBy(l => l.Substring(0, l.IndexOf('=')).Trim())
                .ToDictionary(g => g.Key, g => g.First().Substring(g.First().IndexOf('=') + 1).Trim());
        }

        public static ObservableCollection<InstallationKeyInfo> Table { get { return table; } }

        internal KeyDiskViewModel Source { get; private set; }

        public string FileName { get { return Source.FileName; } }
        public string CDName { get { return Value("CDName"); } }
        public string KeyName { get { return Value("KeyName"); } }
        public string Version { get { return Value("Version"); } }
        public string CDBuildNo { get { return Value("CDBuildNo"); } }
        public string CDVersion { get { return Value("CDVersion"); } }
        public string Product { get { return Value("Product"); } }

        internal static void Add(KeyDiskViewModel model)
        {
            // A source that is already listed is not read again, so each file has at most one row.
            if (table.All(i => i.Source != model))
            {
                table.Add(new InstallationKeyInfo(model));
            }
        }

        internal static void Remove(KeyDiskViewModel model)
        {
            foreach (var info in table.Where(i => i.Source == model).ToList())
            {
                table.Remove(info);
            }
        }

        private string Value(string name)
        {
            string value;
            // Absent names read as empty strings, so the bound columns never show null.
            return values.TryGetValue(name, out value) ? value : string.Empty;
        }
    }

    /// <summary>
    /// A licence of a licence file chosen for the merged key disk.
    /// </summary>
    public class RuntimeLicenseInfo
    {
        private static readonly ObservableCollection<RuntimeLicenseInfo> table = new ObservableCollection<RuntimeLicenseInfo>();
        private readonly RuntimeLicenseItem item;

        private RuntimeLicenseInfo(KeyDiskViewModel source, RuntimeLicenseItem item)
        {
            Source = source;
            this.item = item;
        }

        public static ObservableCollection<RuntimeLicenseInfo> Table { get { return table; } }

        internal KeyDiskViewModel Source { get; private set; }

        public string FileName { get { return Source.FileName; } }
        public string Product { get { return item.Vendor; } }
        public string Version { get { return item.Version; } }
        public string Name { get { return item.Name; } }
        public string Type { get { return item.TypeAsString; } }
        public string ExpirationDate { get { return item.ExpirationDate; } }
        /// <summary>
        /// Only an expired licence gets a remark; any other shows blank.
        /// </summary>
        public string Remarks { get { return item.IsExpired ? "expired" : string.Empty; } }
        public string Dongle { get { return item.DongleNumber; } }
        public bool IsSelected { get; set; }

        internal static void Add(KeyDiskViewModel model)
        {
            var accessor = new RuntimeLicenseFileAccessor();
            // Adds one row per licence in the file. A file that is already listed, or that fails
            // to load, adds nothing.
            if (table.All(i => i.Source != model) && accessor.TryLoad(model.Path))
            {
                foreach (var item in accessor.RuntimeLicenseItems)
                {
                    table.Add(new RuntimeLicenseInfo(model, item));
                }
            }
        }

        internal static void Remove(KeyDiskViewModel model)
        {
            // ToList copies the matches first, because removing from the collection while
            // enumerating it directly would throw.
            foreach (var info in table.Where(i => i.Source == model).ToList())
            {
                table.Remove(info);
            }
        }
    }

    /// <summary>
    /// A configuration entry the licence view can list.
    /// </summary>
    public class ConfigurationInfo
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// A view the main window asks to show current data.
    /// </summary>
    public interface IUpdateView
    {
        void Update();
    }
}
