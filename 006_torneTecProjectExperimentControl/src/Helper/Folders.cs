namespace torneTec.ProjectExperimentControls.Helper
{
    /// <summary>
    /// A source directory and the target directory it is copied to (one step of a tree copy).
    /// </summary>
    internal class Folders
    {
        public Folders(string source, string target)
        {
            Source = source;
            Target = target;
        }

        public string Source { get; private set; }

        public string Target { get; private set; }
    }
}
