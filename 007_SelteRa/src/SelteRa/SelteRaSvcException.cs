/*
 * Defines the service exception type, which carries an optional message; its only constructor that
 * takes an inner exception accepts an AmazonServiceException from the AWS SDK.
 */
using System;
using System.Runtime.Serialization;
using AWS_RESULT = Amazon.Runtime.AmazonServiceException;

namespace SelteRa
{
    /// <summary>
    ///  カスタム例外クラス
    /// </summary>
    [Serializable]
    public class SelteRaSvcException : Exception
    {
        /// <summary>
        ///  カスタム例外クラス
        /// </summary>
        public SelteRaSvcException()
        {
        }

        /// <summary>
        /// カスタム例外クラス。例外メッセージを設定する。
        /// </summary>
        /// <param name="message">例外メッセージ</param>
        public SelteRaSvcException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// カスタム例外クラス。例外メッセージ、内部例外を設定する。
        /// </summary>
        /// <param name="message">例外メッセージ</param>
        /// <param name="inner">AWSの例外</param>
        public SelteRaSvcException(string message, AWS_RESULT inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// This protected constructor is the one the serialization runtime calls when it rebuilds
        /// an instance of this [Serializable] type.
        /// </summary>
        protected SelteRaSvcException(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
