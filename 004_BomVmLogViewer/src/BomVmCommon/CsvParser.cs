/*
 * Reads delimited text into a list of rows of string fields and writes such a table back out,
 * handling double quotes in both directions. Parse replaces the table from text, SetValue grows it
 * cell by cell, and GetText renders whatever the table holds.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace BomVmCommon
{
	/// <summary>
	/// CSVファイル パーサー
	/// 
	/// ・ファイルの展開
	/// ・シリアライズ（関係テーブルのセルを作成）
	/// </summary>
	internal class CsvParser
	{
		public List<List<string>> TableData { get; private set; }
		private char _Delimiter;

		public CsvParser(char character = ',')
		{
			TableData = new List<List<string>>();
			_Delimiter = character;
		}

		public void Clear()
		{
			TableData.Clear();
		}

		public int GetRowSize()
		{
			return TableData.Count;
		}

		/// <summary>
		/// A row past the end gives 0 rather than an error, so with the default row 0 an empty
		/// table reports 0 columns.
		/// </summary>
		public int GetColSize(int row = 0)
		{
			if (GetRowSize() <= row)
			{
				return 0;
			}
			return TableData[row].Count;
		}

		public string GetValue(int row, int column)
		{
			return TableData[row][column];
		}

		/// <summary>
		/// Missing rows and cells are created on demand and padded with empty strings. On an empty
		/// table, SetValue(2, 1, "x") makes three rows, with rows 0 and 1 empty and row 2 holding
		/// ["", "x"].
		/// </summary>
		public void SetValue(int row, int column, string value)
		{
			// 行を作る
			for (int i = TableData.Count; i <= row; i++)
			{
				TableData.Insert(i, new List<string>());
			}

			// 列を作る
			for (int i = TableData[row].Count; i <= column; i++)
			{
				TableData[row].Insert(i, "");
			}

			// セットする
			TableData[row][column] = value;
		}

		/// <summary>
		/// CSV文字列の解析
		/// </summary>
		/// <param name="text">CSV文字列</param>
		/// <returns>0:正常に解析完了</returns>
		public int Parse(string text)
		{
			StringBuilder buffer = new StringBuilder();
			List<string> line = new List<string>();
			bool bStr = false;
			bool bFirst = true;
			TableData.Clear();
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '"')
				{   // ダブルクォーテーションの入り方
					// "AAA""BBB""CCC""DDD"
					bStr = !bStr;
				}

				// Every quote flips the quoted state, so a doubled quote inside a field yields one
				// literal quote. For "a""b" the opening quote is skipped because bFirst is still
				// set, the middle pair flips the state twice and keeps the second quote, and the
				// field becomes a"b. Inside quotes the delimiter and newlines are kept as text.
				if (bStr)
				{
					if ((text[i] != '"') || (bFirst == false))
					{
						buffer.Append(text[i]);
					}
					bFirst = false;
				}
				else
				{
					if (text[i] == _Delimiter)
					{
						line.Add(buffer.ToString());
						buffer = new StringBuilder();
						bFirst = true;
					}
					else if (text[i] == '\n')
					{
						line.Add(buffer.ToString());
						TableData.Add(line);
						line = new List<string>();
						buffer = new StringBuilder();
						bFirst = true;
					}
					else
					{
						// Outside quotes, stray quotes and every carriage return are dropped, so
						// CRLF line ends parse the same as LF.
						if ((text[i] != '"') && (text[i] != '\r'))
						{
							buffer.Append(text[i]);
						}
						bFirst = false;
					}
				}
			}

			// CSVが異常だったらここに来る
			if (bStr)
			{
				// An odd number of quotes ends here with 1, leaving in TableData the rows finished
				// before the unclosed field.
				return 1;
			}

			// A final line without a newline is kept when it holds anything, a trailing empty
			// field included.
			if (buffer.Length > 0 || line.Count > 0)
			{
				// 改行が無かったとき最終行はもれるので処理
				line.Add(buffer.ToString());
				TableData.Add(line);
			}

			return 0;
		}

		/// <summary>
		/// テーブルをCSV文字列にする
		/// </summary>
		public string GetText()
		{
			StringBuilder buffer = new StringBuilder();
			foreach (List<string> lineData in TableData)
			{
				bool first = true;
				foreach (string element in lineData)
				{
					if (first)
					{
						first = false;
					}
					else
					{
						buffer.Append(_Delimiter.ToString());
					}
					if ((element.Contains(_Delimiter.ToString())) ||
						(element.Contains("\r")) ||
						(element.Contains("\n")) ||
						(element.Contains("\""))
						)
					{
						buffer.Append("\"");
						buffer.Append(element.Replace("\"", "\"\""));
						buffer.Append("\"");
					}
					else
					{
						buffer.Append(element);
					}
				}
				// Every row, the last included, ends with CRLF. Fields holding the delimiter, CR,
				// LF or a quote were quoted with inner quotes doubled, which Parse reads back as
				// one field.
				buffer.Append("\r\n");
			}

			return buffer.ToString();
		}
	}
}
