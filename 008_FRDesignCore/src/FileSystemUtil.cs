/*
 * Path helpers that resolve relative paths against the folder of the running executable rather
 * than the process working directory. They also check that a directory exists, reporting problems
 * as DirectoryNotFoundException with resource messages.
 */
using System;
using System.IO;
using System.Diagnostics;

using FRDesignCore.Properties;



namespace FRDesignCore
{
    /// <summary>
    /// ファイルの操作処理を纏める。
    /// </summary>
    public static class FileSystemUtil
    {
        /// <summary>
        /// 実行ファイルのファイルパス
        /// </summary>
        public static string ExecLocation
        {
            get
            {
                // Combines the app domain's base directory with its friendly name; ToFullPath uses
                // only this path's parent folder.
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.FriendlyName);
            }
        }

        /// <summary>
        /// 指定されたパスが絶対パスであるか
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsAbsolutePath(string path)
        {
            // A path counts as absolute only if GetFullPath returns it unchanged, ignoring case. A
            // rooted path containing .. therefore returns false, and GetFullPath throws for null
            // or empty input.
            string fullPath = Path.GetFullPath(path);
            if (!string.IsNullOrEmpty(fullPath) && fullPath.Equals(path, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// フルパスを取得する
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string ToFullPath(string path)
        {
            if (IsAbsolutePath(path))
            {
                return path;
            }
            // Path.Combine returns the second argument unchanged when it is rooted, so a rooted
            // path that IsAbsolutePath rejected still comes back as given.
            return Path.Combine(Directory.GetParent(ExecLocation).FullName, path);
        }

        /// <summary>
        /// 指定されたパスがディレクトリであるか
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsDirectory(string path)
        {
            // Reads the attributes of an existing entry; a missing path makes GetAttributes throw
            // rather than return false.
            return File.GetAttributes(path).HasFlag(FileAttributes.Directory);
        }

        /// <summary>
        /// 有効なフルパスのディレクトリを取得する
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetValidDirectory(string path)
        {
            var retPath = path;
            // A null or empty path is returned as is, without any check.
            if (string.IsNullOrEmpty(path))
            {
                return retPath;
            }
            try
            {
                retPath = FileSystemUtil.ToFullPath(path);
            }
            catch (Exception ex)
            {
                // Resolution failures become DirectoryNotFoundException carrying the original path
                // and the cause.
                throw new DirectoryNotFoundException(string.Format(Resources.Msg_Err_DirIsInvalid, path), ex);
            }
            if (!Directory.Exists(retPath))
            {
                throw new DirectoryNotFoundException(string.Format(Resources.Msg_Err_DirNotFound, retPath));
            }
            return retPath;
        }
    }
}
