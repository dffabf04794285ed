/*
 * Checks the folder cleanup of the library: each test builds its own files under a fresh temp
 * path, calls Cleaner, then looks at what is left on disk.
 */
using System.IO;
using System.Linq;
using fwupgrate;
using Xunit;

namespace Tests
{
    public class CleanerTests
    {
        /// <summary>
        /// A random name under the temp path keeps tests from sharing a folder.
        /// </summary>
        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void DeleteRemovesOnlyFilesOfTheSuffix()
        {
            string dir = NewFolder();
            File.WriteAllText(Path.Combine(dir, "a.bin"), "a");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "b");
            // c.bin.txt holds bin in its name but not at the end, and must stay.
            File.WriteAllText(Path.Combine(dir, "c.bin.txt"), "c");

            Cleaner.delete(dir, "bin");

            Assert.Equal(new[] { "b.txt", "c.bin.txt" }, new DirectoryInfo(dir).GetFiles().Select(f => f.Name).OrderBy(n => n));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void CleanRemovesNestedFolderWhole()
        {
            string dir = NewFolder();
            Directory.CreateDirectory(Path.Combine(dir, "a", "b"));
            File.WriteAllText(Path.Combine(dir, "y.txt"), "y");
            File.WriteAllText(Path.Combine(dir, "a", "b", "x.bin"), "x");

            // No cleanup follows, so Clean itself must remove the folder, its nested folder and
            // the file inside.
            Cleaner.Clean(dir);

            Assert.False(Directory.Exists(dir));
        }

        [Fact]
        public void CleanDeletesAFile()
        {
            string file = Path.GetTempFileName();

            Cleaner.Clean(file);

            Assert.False(File.Exists(file));
        }
    }
}
