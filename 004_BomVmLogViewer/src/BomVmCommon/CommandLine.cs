/*
 * Holds named parameters as lists of values keyed by name, and turns them back into one
 * "-name:value" string. The lists are filled either by AddParam or by parsing an argument array.
 * ParseCommandLine reads the same "-name:value" form that CreateCommandLine writes. A name given
 * more than once keeps every value in order, and GetValue joins them with spaces.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace BomVmCommon
{
  /// <summary>
  /// サーバに渡すためのコマンドを作成するのに使う
  /// </summary>
  public class CommandLine
  {
      /// <summary>
      /// ハッシュテーブル
      /// </summary>
      Dictionary<string, List<string>> _ParamMap = null;

      /// <summary>
      /// コンストラクタ
      /// </summary>
      public CommandLine() 
      {
          _ParamMap = new Dictionary<string, List<string>>();
      }

      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="args">パラメータ</param>
      public CommandLine(string[] args)
          : this()
      {
          // Parsing runs after the parameterless constructor has created the empty map, which the
          // parse then fills.
          ParseCommandLine(args);
      }

      /// <summary>
      /// パラメータの設定
      /// </summary>
      /// <param name="paramName">パラメータ名</param>
      /// <param name="value">設定する値</param>
      public void AddParam(string paramName, string value)
      {
          // A repeated name appends to its existing list instead of replacing it, so
          // AddParam("f","a") then AddParam("f","b") stores ["a","b"].
          if (_ParamMap.ContainsKey(paramName) == false)
          {
              _ParamMap.Add(paramName, new List<string>());
          }
          _ParamMap[paramName].Add(value);
      }

      /// <summary>
      /// パラメータの設定
      /// </summary>
      /// <param name="paramName">パラメータ名</param>
      /// <param name="value">設定する値</param>
      public void AddParam(string paramName, int value)
      {
          AddParam(paramName, value.ToString());
      }

      /// <summary>
      /// 指定したパラメータが設定されているか調べる
      /// </summary>
      /// <param name="paramName">チェックするパラメータ名</param>
      /// <returns>true:設定されている, false:設定されていない</returns>
      public bool HasParam(string paramName)
      {
          return (_ParamMap.ContainsKey(paramName));
      }

      /// <summary>
      /// パラメータの値を取得する
      /// </summary>
      /// <param name="paramName">パラメータ名</param>
      /// <returns>パラメータの値(文字列リスト)</returns>
      public List<string> GetValueList(string paramName) 
      {
          if (HasParam(paramName) == true) 
          {
              // The stored list itself is returned, so a caller that changes it changes this
              // object's parameters. A missing name gives null rather than an empty list.
              return _ParamMap[paramName];
          }
          return null;
      }

      /// <summary>
      /// パラメータの値を取得する
      /// </summary>
      /// <param name="paramName">パラメータ名</param>
      /// <returns>パラメータの値(文字列)</returns>
      public string GetValue(string paramName)
      {
          StringBuilder sb = new StringBuilder();
          List<string> valueList = GetValueList(paramName);
		  // A missing name yields an empty string, the same result as a name whose list is empty.
		  if (valueList == null) { return sb.ToString(); }
          foreach (string param in valueList)
          {
              sb.Append(param);
              sb.Append(" ");
          }
          // Each value was followed by a space, so the last one is removed: ["a","b"] gives "a b".
          // The count check keeps Remove from running on an empty builder.
          if (valueList.Count > 0)
          {
              sb.Remove(sb.Length - 1, 1);
          }
          return  sb.ToString();
      }

      /// <summary>
      /// 設定されているパラメータをコマンドラインパラメータ文字列に変換する
      /// </summary>
      /// <returns>コマンドラインパラメータ文字列</returns>
      public string CreateCommandLine()
      {
          StringBuilder sb = new StringBuilder();
          foreach (KeyValuePair<string, List<string>> pair in _ParamMap)
          {
              string key = pair.Key;
              foreach (string value in pair.Value)
              {
                  // Tokens are separated by one space, with none before the first.
                  if (sb.Length > 0)
                  {
                      sb.Append(" ");
                  }
                  if (value != null)
                  {
                      // A value with a space or a double quote is wrapped as one quoted token with
                      // its quotes backslash-escaped: key "path" with value a "b" c gives "-path:a
                      // \"b\" c".
                      if (value.Contains(" ") || value.Contains("\""))
                      {   // 文字列内にスペースか、ダブルクォーテーションを含む場合
                          sb.Append("\"-");
                          sb.Append(key);
                          sb.Append(":");
                          sb.Append(value.Replace("\"", "\\\""));
                          sb.Append("\"");
                      }
                      else
                      {
                          sb.Append("-");
                          sb.Append(key);
                          sb.Append(":");
                          sb.Append(value);
                      }
                  }
                  else
                  { 
                      // A null value is written as a bare flag "-key" with no colon.
                      sb.Append("-");
                      sb.Append(key);
                  }
              }
          }
          return sb.ToString();
      }

      /// <summary>
      /// コマンドライン引数を解析し、ハッシュテーブルに設定します。
      /// </summary>
      /// <param name="args">コマンドライン引数</param>
      void ParseCommandLine(string[] args)
      {
          // The name runs up to the first colon or space, and everything after the colon is the
          // value. "-file:a.txt" gives name "file" and value "a.txt", while "-v" gives name "v"
          // and an empty-string value, not null.
          Regex rxParam = new Regex(@"^-([^ :]+)(?::)?(.*)");

          // An argument that does not start with "-" is added as a further value of the most
          // recent option, so "-f:a" followed by "b.txt" gives f = ["a","b.txt"]. Arguments before
          // any option go under an empty name.
          string PrevParamName = "";
          foreach (string arg in args)
          {
              string ParamName = "";
              Match match = rxParam.Match(arg);
              if (match.Success)
              {
                  PrevParamName = match.Groups[1].Value;
                  ParamName = match.Groups[2].Value;
              }
              else
              {
                  ParamName = arg;
              }
              if (_ParamMap.ContainsKey(PrevParamName) == false) {
                  _ParamMap.Add(PrevParamName, new List<string>());
              }
              _ParamMap[PrevParamName].Add(ParamName);
          }
      }
  }
}
