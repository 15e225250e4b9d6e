/*
 * Gives each test its own empty folder under the temp path, builds file paths inside it and
 * optionally writes text to them, then deletes the folder tree on Dispose.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TigerLoader.Tests
{
    /// <summary>
    /// A fresh folder under the system temp folder, removed when the test ends.
    /// </summary>
    public sealed class TestFolder : IDisposable
    {
        public TestFolder()
        {
            // The "N" GUID format yields 32 hex digits without hyphens, so each instance gets a
            // distinct folder.
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; private set; }

        public string File(string name, string content = null)
        {
            string path = System.IO.Path.Combine(Path, name);
            // With null content only the path is returned and no file is created; an empty string
            // writes an empty file.
            if (content != null)
                System.IO.File.WriteAllText(path, content);
            return path;
        }

        public void Dispose()
        {
            // DirectoryNotFoundException derives from IOException, so an already removed folder
            // does not fail the test.
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }
}
