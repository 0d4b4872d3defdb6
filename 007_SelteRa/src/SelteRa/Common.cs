/*
 * Formats one help entry: an indented "-name" column padded to a fixed width, followed by its
 * description broken into rows by Shift_JIS byte length. GetDescription calls SplitByte, which
 * cuts each description line with LeftB and MidB. Continuation rows are indented by the same width
 * so they line up under the first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelteRa
{
    public static class Common
    {
        /// <summary>
        /// ヘルプコマンドで使う。コマンド名と説明をセットする。
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="nameRangeByteSize"></param>
        /// <param name="descriptionRangeByteSize"></param>
        /// <returns></returns>
        public static string GetDescription(string name, string description, int nameRangeByteSize, int descriptionRangeByteSize)
        {
            string stName = string.Format("  -{0}", name);
            // The extra byte lets SplitByte take one character more than the column holds and then
            // drop it, so a cut inside a double-byte character does not end a row.
            string[] rows = SplitByte(description, descriptionRangeByteSize + 1);
            // PadRight counts characters, not bytes: with name "h" and width 10, "  -h" gets six
            // spaces and the first row starts at column 10.
            string value = stName.PadRight(nameRangeByteSize) + rows[0];

            if (rows.Count() > 1)
            {
                for (int i = 1; i < rows.Count(); i++)
                {
                    value += "\r\n" + "".PadRight(nameRangeByteSize) + rows[i];
                }
            }
            return value;
        }

        /// <summary>
        /// ヘルプコマンドで、説明文の文字数をバイト指定で分ける
        /// </summary>
        /// <param name="value"></param>
        /// <param name="byteSize"></param>
        /// <returns></returns>
        private static string[] SplitByte(string value, int byteSize)
        {
            var result = new List<string>();
            foreach (string readonly_item in value.Split(new string[] { "\r\n" }, System.StringSplitOptions.None))
            {
                string tempstr = readonly_item;
                string temprow = tempstr;
                bool flg = false; while (!flg)
                {
                    if (Encoding.GetEncoding("Shift_JIS").GetByteCount(tempstr) <= byteSize)
                    {
                        result.Add(tempstr);
                        flg = true;
                    }
                    else
                    {
                        temprow = LeftB(tempstr, byteSize);
                        // Dropping the last decoded character keeps rows whole: with byteSize 11
                        // and a 14-letter ASCII line, LeftB gives 11 letters, the row keeps 10 and
                        // the last 4 form the next row.
                        temprow = temprow.Substring(0, temprow.Length - 1);
                        result.Add(temprow);
                        tempstr = tempstr.Substring(temprow.Length);
                    }
                }
            }
            return result.ToArray();
        }

        // [VB]Left関数のバイト版
        private static string LeftB(string stTarget, int iByteSize)
        {
            return MidB(stTarget, 1, iByteSize);
        }

        // [VB]Mid関数のバイト版
        private static string MidB(string stTarget, int iStart, int iByteSize)
        {
            Encoding enc = Encoding.GetEncoding("Shift_JIS");
            byte[] bytTarget = enc.GetBytes(stTarget);

            //byte配列から文字列への変換
            return enc.GetString(bytTarget, iStart - 1, iByteSize);
        }
    }
}
