namespace AlnoZa.Resources
{
    /// <summary>
    /// Names of the shared files embedded in this class's assembly.
    /// </summary>
    public static class CommonData
    {
        /// <summary>
        /// The manifest-resource prefix of the shared files; the build file gives each such file
        /// this prefix followed by its file name.
        /// </summary>
        public const string FilesDir = "AlnoZa.Resources.Files.";
    }
}
