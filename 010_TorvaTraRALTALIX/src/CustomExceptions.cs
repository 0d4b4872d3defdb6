using System;
using System.Runtime.Serialization;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// The exception that was occurred when starting the external application.
    /// </summary>
    [Serializable]
    public class ExternalProgramException : Exception
    {
        /// <summary>
        /// The usual four constructors for a serializable exception. They are repeated on each type
        /// below.
        /// </summary>
        public ExternalProgramException() { }
        public ExternalProgramException(string message) : base(message) { }
        public ExternalProgramException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Needed because the type is [Serializable]. It rebuilds the exception when it is
        /// deserialized, for example across an AppDomain boundary.
        /// </summary>
        protected ExternalProgramException(
    SerializationInfo info,
    StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// The exception that was occurred when Encrypting confidential data.
    /// </summary>
    [Serializable]
    public class EncryptException : Exception
    {
        public EncryptException() { }
        public EncryptException(string message) : base(message) { }
        public EncryptException(string message, Exception inner) : base(message, inner) { }
        protected EncryptException(
    SerializationInfo info,
    StreamingContext context) : base(info, context) { }
    }
    /// <summary>
    /// The exception that has failed in the creation of the class.
    /// </summary>
    [Serializable]
    public class GenerateClassException : Exception
    {
        public GenerateClassException() { }
        public GenerateClassException(string message) : base(message) { }
        public GenerateClassException(string message, Exception inner) : base(message, inner) { }
        protected GenerateClassException(
    SerializationInfo info,
    StreamingContext context) : base(info, context) { }
    }
    /// <summary>
    /// The exception that was issued regarding the Zip Archive.
    /// </summary>
    [Serializable]
    public class ZipArchiveException : Exception
    {
        /// <summary>
        /// OutputArchive wraps every failure in this type and keeps the original exception as
        /// InnerException.
        /// </summary>
        public ZipArchiveException() { }
        public ZipArchiveException(string message) : base(message) { }
        public ZipArchiveException(string message, Exception inner) : base(message, inner) { }
        protected ZipArchiveException(
    SerializationInfo info,
    StreamingContext context) : base(info, context) { }
    }
}
