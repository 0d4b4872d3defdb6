using System;
using System.Reflection;

namespace TorvaTra.RALTALIX.Config
{

    /// <summary>
    /// メソッド結果を出力するクラス
    /// </summary>
    public class MethodConfig : ConfigBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="timeout"></param>
        public MethodConfig(Logger logger, Int32 timeout)
            : base(logger, timeout)
        {
        }

        /// <summary>
        /// 指定したメソッドを実行して結果を出力します。
        /// </summary>
        /// <param name="data">クラス名、メソッド名、パラメータを保持するオブジェクト</param>
        /// <returns>正常に実行できた場合は true，それ以外は false 。</returns>
        public override bool Exec(ExecData data)
        {
            // nullチェック
            if (data == null) return false;

            // メソッド名取得
            String clazz = data.GetSingleParam("class");
            // Both names are required. The class name is resolved with Type.GetType, so unless it
            // is assembly-qualified, only the calling assembly and mscorlib are searched.
            String method = data.GetSingleParam("method");

            if (String.IsNullOrEmpty(clazz) || String.IsNullOrEmpty(method)) return false;

            // パラメータ取得
            String[] param = data.GetParams("param");// パラメータ

            Type type = Type.GetType(clazz);

            // Only public methods are found. An overloaded name throws AmbiguousMatchException.
            MethodInfo mi = type.GetMethod(method);

            // Each string in param becomes one argument, so the target must be static, take only
            // strings, and return a string.
            // メソッド実行
            Data = (string)mi.Invoke(null, param);

            return true;
        }

    }
}
