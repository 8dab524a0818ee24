/*
 * Checks FileHelper's tree helpers, its argument checks, and its file-version comparison, all
 * inside the test's own temporary folder.
 */
using System;
using System.IO;
using Xunit;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot.Tests
{
    public class FileHelperTests : TestFolder
    {
        [Fact]
        public void TreesAreCreatedCopiedOverReadOnlyFilesAndDeleted()
        {
            string src = Path.Combine(Dir, "src");
            FileHelper.CreateDirectoryTree(Path.Combine(src, "a", "b"));
            Assert.True(Directory.Exists(Path.Combine(src, "a", "b")));
            File.WriteAllText(Path.Combine(src, "top.txt"), "new");
            File.WriteAllText(Path.Combine(src, "a", "b", "deep.txt"), "deep");

            string dest = Path.Combine(Dir, "dest");
            Directory.CreateDirectory(dest);
            File.WriteAllText(Path.Combine(dest, "top.txt"), "old");
            // The destination's read-only copy shows that CopyDirectoryTree overwrites it instead
            // of failing.
            File.SetAttributes(Path.Combine(dest, "top.txt"), FileAttributes.ReadOnly);

            // The copy is recursive: a/b is created under dest to hold deep.txt.
            FileHelper.CopyDirectoryTree(src, dest);
            Assert.Equal("new", File.ReadAllText(Path.Combine(dest, "top.txt")));
            Assert.Equal("deep", File.ReadAllText(Path.Combine(dest, "a", "b", "deep.txt")));

            // A read-only file inside the tree must not stop DeleteDirectoryTree from removing the
            // whole folder.
            File.SetAttributes(Path.Combine(dest, "a", "b", "deep.txt"), FileAttributes.ReadOnly);
            FileHelper.DeleteDirectoryTree(dest);
            Assert.False(Directory.Exists(dest));
        }

        [Fact]
        public void ForceCopyFileRejectsAMissingSourceAndEmptyArguments()
        {
            string missing = Path.Combine(Dir, "missing.txt");
            // The exception's FileName is the missing source path, and an empty argument gives
            // ArgumentNullException rather than ArgumentException.
            FileNotFoundException e = Assert.Throws<FileNotFoundException>(() => FileHelper.ForceCopyFile(missing, Path.Combine(Dir, "x.txt")));
            Assert.Equal(missing, e.FileName);
            Assert.Throws<ArgumentNullException>(() => FileHelper.ForceCopyFile(string.Empty, missing));
        }

        [Fact]
        public void ANewerFileVersionIsKeptAndAnOlderOneReplaced()
        {
            // LtsBoot.dll carries file version 1.0.0.0; the runtime's mscorlib a later one.
            string older = Path.Combine(Dir, "older.dll");
            string newer = Path.Combine(Dir, "newer.dll");
            File.Copy(typeof(FileHelper).Assembly.Location, older);
            File.Copy(typeof(object).Assembly.Location, newer);
            // CompareFileVer gives -1 when the first file's version is lower and 1 when it is
            // higher.
            Assert.Equal(-1, FileHelper.CompareFileVer(older, newer));
            Assert.Equal(1, FileHelper.CompareFileVer(newer, older));

            string dest = Path.Combine(Dir, "dest.dll");
            File.Copy(newer, dest);
            // Lengths tell the two files apart. Dest holds the newer file, so the older one must
            // not replace it; the reverse case at 426-428 must replace it.
            FileHelper.ForceCopyNewFile(older, dest);
            Assert.Equal(new FileInfo(newer).Length, new FileInfo(dest).Length);

            File.Copy(older, dest, true);
            FileHelper.ForceCopyNewFile(newer, dest);
            Assert.Equal(new FileInfo(newer).Length, new FileInfo(dest).Length);
        }
    }
}
