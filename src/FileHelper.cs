using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Management.Instrumentation;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    //
    // Consider the racing condition for file IO.
    //

    /// <summary>
    /// File System Access helper helps to copy/delete file and creates directory tree.
    /// </summary>
    internal static class FileHelper
    {
        // ------------------------------------------------------------------
        // Methods.
        // ------------------------------------------------------------------

        /// <summary>
        /// Removes read only attribute for a file if it exist and has the attribute. 
        /// </summary>
        /// <param name="path">The file that may be readonly attribute turned on.</param>
        public static void NonReadOnly(string path)
        {
            // Does nothing if the file is missing. Only the read-only bit is cleared; the other
            // attributes are kept.
            if (File.Exists(path))
            {
                FileAttributes attrs = File.GetAttributes(path);

                if ((attrs & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    attrs = attrs & (~FileAttributes.ReadOnly);
                    File.SetAttributes(path, attrs);
                }
            }
        }

        /// <summary>
        /// Copies the srcPath file to destPath file.
        /// If the dest file exist but has read only attribute, it'll clear the read only attribute first.
        /// </summary>
        /// <param name="src">The src file path.</param>
        /// <param name="dest">The dest file path.</param>
        public static void ForceCopyFile(string src, string dest)
        {
            ArgErr.ChkStr(src, "src");
            ArgErr.ChkStr(dest, "dest");

            if (!File.Exists(src))
            {
                // Checked first so a missing source is reported with its path, before the
                // destination is touched.
                throw new FileNotFoundException(string.Empty, src);
            }

            // File.Copy with overwrite fails on a read-only destination, so the bit is cleared
            // first.
            NonReadOnly(dest);

            File.Copy(src, dest, true);
        }

        /// <summary>
        /// Deletess the file specified by path if the file exist. 
        /// If the file has the read only attribute, it'll clear it and then delete the file.
        /// </summary>
        /// <param name="path">The target file to be delete.</param>
        public static void ForceDeleteFile(string path)
        {
            ArgErr.ChkStr(path, "path");

            // A missing file is not an error.
            if (!File.Exists(path))
            {
                return;
            }

            // File.Delete fails on read-only files.
            NonReadOnly(path);
            File.Delete(path);
        }

        /// <summary>
        /// Creates all directories and subdirectories as specified by path if not exist.
        /// </summary>
        /// <param name="path">The directory to be created.</param>
        public static void CreateDirectoryTree(string path)
        {
            ArgErr.ChkStr(path, "path");

            List<DirectoryInfo> stack = new List<DirectoryInfo>();

            // Walks up from the target until it reaches an existing ancestor and collects the
            // missing levels. For example, with only C:\a present, C:\a\b\c collects c and then b.
            for (DirectoryInfo di = new DirectoryInfo(path);
                 di != null;
                 di = di.Parent)
            {
                if (di.Exists)
                {
                    break;
                }

                stack.Add(di);
            }

            // Creates the missing levels from the outermost one down, so each parent exists before
            // its child.
            for (int i = stack.Count - 1; i >= 0; --i)
            {
                stack[i].Create();
            }
        }

        /// <summary>
        /// Deletes the directory tree rooting at path.
        /// </summary>
        /// <param name="path">The directory to be deleted.</param>
        public static void DeleteDirectoryTree(string path)
        {
            ArgErr.ChkStr(path, "path");

            if (!Directory.Exists(path))
            {
                return;
            }

            // The directory must be empty before Delete, so files go first and then
            // subdirectories, recursively.
            DirectoryInfo di = new DirectoryInfo(path);
            FileInfo[] files = di.GetFiles();
            foreach (FileInfo fileInfo in files)
            {
                FileHelper.ForceDeleteFile(fileInfo.FullName);
            }

            DirectoryInfo[] dirInfos = di.GetDirectories();
            foreach (DirectoryInfo dirInfo in dirInfos)
            {
                FileHelper.DeleteDirectoryTree(dirInfo.FullName);
            }

            di.Delete();
        }

        /// <summary>
        /// Copy the src directory to the dest directory, all the contents will be copied overwrite the old.
        /// </summary>
        /// <param name="srcDir">The source directory to copy.</param>
        /// <param name="destDir">The dest directory to copy to.</param>
        public static void CopyDirectoryTree(string srcDir, string destDir)
        {
            ArgErr.ChkStr(srcDir, "srcDir");
            ArgErr.ChkStr(destDir, "destDir");

            if (!Directory.Exists(srcDir))
            {
                // Thrown before anything at the destination is created.
                throw new DirectoryNotFoundException();  
            }

            if (!Directory.Exists(destDir))
            {
                CreateDirectoryTree(destDir);
            }

            DirectoryInfo di = new DirectoryInfo(srcDir);

            // First copy all the files.
            FileInfo[] fileInfos = di.GetFiles();
            foreach (FileInfo fileInfo in fileInfos)
            {
                string srcPath = fileInfo.FullName;
                string destPath = Path.Combine(destDir, fileInfo.Name);

                // Overwrites existing files whatever their versions are; use ForceCopyNewFile for
                // version-aware copies.
                FileHelper.ForceCopyFile(srcPath, destPath);
            }

            // Second create directory if not exist and recursively copy the sub directos.
            DirectoryInfo[] dirInfos = di.GetDirectories();
            foreach (DirectoryInfo dirInfo in dirInfos)
            {
                string srcPath = dirInfo.FullName;
                string destPath = Path.Combine(destDir, dirInfo.Name);

                FileHelper.CopyDirectoryTree(srcPath, destPath);
            }
        }

        /// <summary>
        /// Resets the ACL(Access Controll Level) on the dir specified.
        /// </summary>
        /// <param name="dir">The directory to reset permission (ACL).</param>
        /// <param name="ssdl">The expected access rules in SDDL form.</param>
        public static void EnforceDirectoryACLs(
            string dir,
            string ssdl)            
        {
            // Only null is rejected, so an empty string reaches the SDDL or path call and fails
            // there.
            ArgErr.ChkPtr(dir, "dir");
            ArgErr.ChkPtr(ssdl, "ssdl");

            DirectorySecurity ds = new DirectorySecurity();
            // Only the access list section is applied; owner, group and audit entries are left as
            // they are.
            ds.SetSecurityDescriptorSddlForm(ssdl, AccessControlSections.Access);

            // Both sides are turned into canonical SDDL so that equal lists written differently
            // compare as equal.
            string expectedAccess = ds.GetSecurityDescriptorSddlForm(AccessControlSections.Access);

            DirectorySecurity aclCur = Directory.GetAccessControl(dir);

            string currentAccess = aclCur.GetSecurityDescriptorSddlForm(AccessControlSections.Access);

            // The ACL is written only when it differs, which avoids needless writes.
            if (currentAccess != expectedAccess)
            {
                Directory.SetAccessControl(dir, ds);
            }
        }

        /// <summary>
        /// Compares the file version.
        /// </summary>
        /// <param name="path1">The first file.</param>
        /// <param name="path2">The second file.</param>
        /// <returns>
        /// Returns -1, 0, 1 if path1 is earlier, as new as, later than path2.
        /// </returns>
        public static int CompareFileVer(string path1, string path2)
        {
            // Both files must exist or ArgumentException is thrown.
            ArgErr.ChkStr(path1, "path1");
            ArgErr.ChkStr(path2, "path2");
            ArgErr.ChkBool(File.Exists(path1), "path1");
            ArgErr.ChkBool(File.Exists(path2), "path2");

            Version ver1 = GetFileVer(path1);
            Version ver2 = GetFileVer(path2);

            return ver1.CompareTo(ver2);
        }

        /// <summary>
        /// Gets the file version.
        /// </summary>
        /// <param name="path">
        /// The file path.
        /// </param>
        public static Version GetFileVer(string path)
        {
            ArgErr.ChkStr(path, "path");
            ArgErr.ChkBool(File.Exists(path), "path");

            FileVersionInfo verInfo = FileVersionInfo.GetVersionInfo(path);

            // Built from the numeric file version fields, not from the version string.
            Version ver = new Version(
                verInfo.FileMajorPart,
                verInfo.FileMinorPart,
                verInfo.FileBuildPart,
                verInfo.FilePrivatePart);

            return ver;
        }

        /// <summary>
        /// Copies the new file onto the old(if any), overwrite the old if srcPath differs in time stamp or length and has a newer version. 
        /// </summary>
        /// <param name="srcpath">The src file path.</param>
        /// <param name="destPath">The dest file path.</param>
        public static void ForceCopyNewFile(string srcpath, string destPath)
        {
            ArgErr.ChkStr(srcpath, "srcpath");
            ArgErr.ChkStr(destPath, "destPath");
            ArgErr.ChkBool(File.Exists(srcpath), "srcpath");

            if (File.Exists(destPath))
            {
                FileInfo fi1 = new FileInfo(srcpath);
                FileInfo fi2 = new FileInfo(destPath);

                // Same time stamp and length
                if (fi1.LastWriteTimeUtc == fi2.LastWriteTimeUtc && fi1.Length == fi2.Length)
                {
                    return;
                }

                // Dest is not older than src
                if (FileHelper.CompareFileVer(destPath, srcpath) >= 0)
                {
                    return;
                }
            }

            // Reached when the destination is missing or older.
            FileHelper.ForceCopyFile(srcpath, destPath);
        }
    }
}
