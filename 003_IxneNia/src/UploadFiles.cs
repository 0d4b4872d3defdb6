/*
 * Turns a list of local paths into a sorted list of upload entries, each pairing a local path with
 * an S3 object key and a byte size. Paths ending in a backslash are treated as folders and
 * everything else as single files. A single file's key is just its file name. A folder's key keeps
 * the folder's own name as its first segment. For folders, matching files are found recursively
 * and every intermediate folder is added as its own entry, with a key ending in "/" and size 0.
 * All entries are collected in Maps and then ordered by key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IxneNia
{
    /// <summary>
    /// アップロードファイルを操作するクラス
    /// </summary>
    class UploadFiles
    {
        /// <summary>
        /// アップロードするファイルのリストをセットします
        /// </summary>
        public List<UploadFIlesMap> Maps { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="list">ローカルのアップロード対象ファイル/フォルダパスリスト</param>
        /// <param name="name">フォルダ内からアップロードするファイルを検索するパターン</param>
        public UploadFiles(List<string> list, string name)
        {
            List<string> localFiles = new List<string>();

            // ファイルのアイテムだけ取得
            localFiles = list.Where(o => o.EndsWith("\\") == false).ToList();

            // ファイルリストの保存
            this.Maps = new List<UploadFIlesMap>();
            // Maps must already exist here, because setMap appends to it; the folder loop below
            // appends to the same list.
            setMapFileList(localFiles);

            // フォルダのアイテムだけ取得
            List<string> targetFolders = list.Where(o => o.EndsWith("\\")).ToList();
            foreach (string targetFolder in targetFolders)
            {
                List<string> targetFiles = getFiles(targetFolder, name);
                // targetFiles is a fresh list, so setMapFolderList can append folder entries to it
                // without touching the caller's list.
                setMapFolderList(targetFiles, targetFolder);
            }

            // instance 内をきれいに整理
            this.Maps = this.Maps
                .OrderBy(o => o.ToS3ObjectKey)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~UploadFiles()
        {
            if (this.Maps != null)
            {
                this.Maps.Clear();
            }
        }

        /// <summary>
        /// 単一ファイルの情報を保存する
        /// </summary>
        /// <param name="fileList"></param>
        private void setMapFileList(List<string> fileList)
        {
            foreach(string localFile in fileList)
            {
                string replaceString = localFile;

                // Strips the file name to leave the parent prefix, e.g. "C:\data\a.txt" gives
                // "C:\data\", so the object key becomes "a.txt".
                replaceString = TrimEndString(replaceString, replaceString.Split('\\').Last());

                setMap(new List<string>() { localFile }, replaceString);
            }
        }

        /// <summary>
        /// 指定したフォルダ配下の情報を保存します
        /// </summary>
        /// <param name="fileList"></param>
        /// <param name="root"></param>
        private void setMapFolderList(List<string> fileList, string root)
        {
            string excludePath = "";

            if (!string.IsNullOrEmpty(root))
            {
                // The trailing backslash is dropped first so that Last() yields the folder name
                // rather than an empty segment. For example, "C:\data\logs\" gives "C:\data\logs"
                // and then "C:\data\", so keys start with "logs/".
                excludePath = root.TrimEnd('\\');
                excludePath = TrimEndString(excludePath, excludePath.Split('\\').Last());
            }

            List<string> folders = new List<string>();

            // Only paths relative to excludePath that still contain a backslash have a parent
            // folder. For example, "logs\sub\x.txt" leads to "logs\sub\" and then "logs\".
            getFolderList(fileList
                            .Select(o => TrimStartString(o, excludePath))
                            .Where(o => o.Contains('\\'))
                            .ToList()
                            , ref folders);

            // The relative folder paths are turned back into full paths ending in a backslash, so
            // setMap gives them size 0 and keys such as "logs/sub/".
            fileList.AddRange(folders.Select(o => excludePath + o));

            setMap(fileList, excludePath);
        }

        /// <summary>
        /// 指定のフォルダ配下の全てのフォルダを検索して、フォルダリストを取得する
        /// </summary>
        /// <param name="list">検索対象フォルダリスト</param>
        /// <param name="folderList">ref 検索結果フォルダリスト</param>
        private void getFolderList(List<string> list, ref List<string> folderList)
        {
            // 検索対象フォルダリストが空の場合、処理を抜ける
            if (list.Count == 0 || list == null)
            {
                // Recursion stops here once no remaining path contains a backslash.
                return;
            }

            // 親フォルダを抽出して、結果リストに追加する
            list = list.Select(o => TrimEndString(o, o.Split('\\').Last())).Distinct().ToList();

            // Drops parents that were already collected from another file, so folderList stays
            // free of duplicates. Only newly found folders go on to the next level.
            list.RemoveAll(folderList.Contains);

            folderList.AddRange(list);

            // 子フォルダを対象に処理を実行する
            List<string> childFolder = list
                                .Select(o => o.TrimEnd('\\'))
                                .Where(o => o.Contains('\\'))
                                .ToList();

            // Each call climbs one level. "logs\sub\" is trimmed to "logs\sub", which yields
            // "logs\", and the bare "logs" that follows ends the recursion.
            getFolderList(childFolder, ref folderList);

        }

        /// <summary>
        /// ローカルファイルパスと置き換え文字列を受け取り、フォルダアップロード用のmapを生成する
        /// </summary>
        /// <param name="fileList">ローカルファイルパスリスト</param>
        /// <param name="excludePath">目的S3パスに含めない任意の文字列</param>
        private void setMap(List<string> fileList, string excludePath)
        {
            // The key is the path with excludePath removed from its start and backslashes turned
            // into '/'. Entries ending in a backslash get size 0 without touching the file system.
            this.Maps.AddRange(
               fileList.Select(o => new UploadFIlesMap
               {
                   FromUploadFile = o,
                   ToS3ObjectKey = TrimStartString(o, excludePath)
               .Replace('\\', '/'),
                   Size = o.EndsWith("\\") ? 0 : getFileSize(o)
               })
               .ToList());
        }

        /// <summary>
        /// 指定したパスのファイルサイズ(byte)を返す
        /// </summary>
        /// <param name="path">ローカルファイルパス</param>
        /// <returns>ファイルのbyteサイズ</returns>
        private static long getFileSize(string path)
        {
            try
            {
                // Any failure to read the length, such as a missing file, gives a size of 0
                // instead of an exception.
                return new FileInfo(path).Length;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 指定したディレクトリ内のすべてのファイルを検索して取得する
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="searchPattern"></param>
        /// <returns></returns>
        private static List<string> getFiles(string folder, string searchPattern)
        {
            // Full names are normalised to backslashes, because every later split and trim in this
            // class works on '\'.
            List<string> files = new List<string>();

            // ファイルリストの取得
            files.AddRange(getFileInfoList(new DirectoryInfo(folder), searchPattern)
                .Select(o => o.FullName.Replace(Path.DirectorySeparatorChar, '\\'))
                .ToList());

            // 戻り値の生成
            return files;
        }

        /// <summary>
        /// ディレクトリ配下のファイル情報リストを作成する
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="searchPattern"></param>
        /// <returns></returns>
        private static List<FileInfo> getFileInfoList(DirectoryInfo dir, string searchPattern)
        {
            // result
            List<FileInfo> fileInfos = new List<FileInfo>();

            // 指定したパターンに合致するファイルを取得する
            fileInfos.AddRange(
                dir.GetFiles(searchPattern, System.IO.SearchOption.TopDirectoryOnly)
                 .Where(o => (o.Attributes & FileAttributes.ReparsePoint) != FileAttributes.ReparsePoint)
                 .ToList());

            // フォルダのみ検索し、再帰的に作業を繰り返す
            foreach (var o in dir.GetDirectories("*", System.IO.SearchOption.TopDirectoryOnly)
                                .Where(o => (o.Attributes & FileAttributes.ReparsePoint) != FileAttributes.ReparsePoint)
                                .ToList())
            {
                // Reparse points are skipped for both files and folders, so linked folders are not
                // followed during this depth-first walk.
                fileInfos.AddRange(getFileInfoList(o, searchPattern));
            }

            return fileInfos;
        }

        /// <summary>
        /// 先頭から一致した文字列を取り除いて、文字列を返す
        /// </summary>
        /// <param name="target"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string TrimStartString(string target, string value)
        {
            // The prefix is removed only when it matches. Otherwise the string comes back
            // unchanged, so a key can keep its full path.
            if (target.StartsWith(value))
            {
                return target.Substring(value.Length);
            }

            return target;
        }

        /// <summary>
        /// 末尾から一致した文字列を取り除いて、文字列を返す
        /// </summary>
        /// <param name="target"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string TrimEndString(string target, string value)
        {
            if (target.EndsWith(value))
            {
                // For example, "C:\data\a.txt" with value "a.txt" gives "C:\data\".
                return target.Substring(0, (target.Length - value.Length));
            }

            return target;
        }
    }
}
