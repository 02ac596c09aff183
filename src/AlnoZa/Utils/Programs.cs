using System.Text.RegularExpressions;

namespace AlnoZa.Utils
{
    /// <summary>
    /// Names derived from a program's executable name.
    /// </summary>
    public static class Programs
    {
        /// <summary>
        /// The executable's short assembly name in words: "MyScreenTool" gives "My Screen Tool".
        /// </summary>
        public static string GetHumanName(string exeName)
        {
            return string.Join(" ", SplitWords(exeName));
        }

        /// <summary>
        /// The path part of the program's page address: "MyScreenTool" gives "My-Screen-Tool".
        /// </summary>
        public static string GetProgramPageUrlSubstring(string exeName)
        {
            return string.Join("-", SplitWords(exeName));
        }

        // A word starts at each capital that follows a small letter.
        private static string[] SplitWords(string exeName)
        {
            return Regex.Split(exeName, @"(?<=\p{Ll})(?=\p{Lu})");
        }
    }
}
