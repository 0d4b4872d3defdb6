/*
 * Decompresses a gzip file into another file by reading the source through a GZipStream and
 * copying the output in 4096-byte chunks until Read returns zero.
 */
using System.IO;
using System.IO.Compression;
namespace SelteRa
{

    /// <summary>
    /// GZIP形式 圧縮・解凍ユーティリティクラスを提供します
    /// </summary>
    public static class GZip
    {
        /// <summary>
        /// 指定したできるファイルを解凍します
        /// </summary>
        /// <param name="source">解凍するファイル名</param>
        /// <param name="dest">解凍したデータの保存先ファイル名</param>
        public static void Decompress(string source, string dest)
        {
            // 入力ファイルストリームを作成
            using (FileStream inFileStream = new FileStream(source, FileMode.Open, FileAccess.Read))

            // 解凍ストリームを作成
            using (GZipStream gzipStream = new GZipStream(inFileStream, CompressionMode.Decompress))
            {
                // 出力ファイルストリームを作成
                var writer = new FileStream(dest, FileMode.Create, FileAccess.Write, FileShare.None);
                // The output file is created before decompression starts, and FileMode.Create
                // truncates an existing one, so on failure the finally still closes it and the
                // partly written file stays on disk.
                try
                {
                    // ファイルを解凍
                    byte[] buffer = new byte[4096];
                    int size = 0;
                    while ((size = gzipStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        // バッファから出力ファイルストリームにデータを書き出し
                        writer.Write(buffer, 0, size);
                    }
                }
                finally
                {
                    // 出力ファイルストリームを手動でクローズ
                    writer.Close();
                }
            }//using 文終了
        }//Decompress
    }
}
