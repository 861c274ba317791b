// Small working replacement for the standalone file browser plugin: each panel prints its title and
// reads the path from the next line of standard input; an empty line or the end of input cancels.
using System;

namespace SFB
{
    public struct ExtensionFilter
    {
        public string Name;
        public string[] Extensions;

        public ExtensionFilter(string filterName, params string[] filterExtensions)
        {
            Name = filterName;
            Extensions = filterExtensions;
        }
    }

    public static class StandaloneFileBrowser
    {
        /// <summary>
        /// Gives "" when cancelled.
        /// </summary>
        public static string SaveFilePanel(string title, string directory, string defaultName, ExtensionFilter[] extensions)
        {
            return ReadPath(title);
        }

        /// <summary>
        /// Gives { "" } when cancelled.
        /// </summary>
        public static string[] OpenFilePanel(string title, string directory, string extension, bool multiselect)
        {
            return new[] { ReadPath(title) };
        }

        private static string ReadPath(string title)
        {
            Console.WriteLine(title);
            return Console.ReadLine() ?? "";
        }
    }
}
