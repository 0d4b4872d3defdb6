/*
 * Exception for data read failures that keeps the underlying error as its inner exception.
 */
using System;

namespace FRDesignCore
{
    /// <summary>
    /// データの読み込みエラー
    /// </summary>
    public class DataAccessException : Exception
    {
        public DataAccessException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
