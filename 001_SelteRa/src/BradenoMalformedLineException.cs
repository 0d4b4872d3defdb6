/*
 * Carries a MalformedLineException from the VB TextFieldParser out of the inventory CSV reader as
 * its own type, with the parser error kept as inner exception.
 */
using Microsoft.VisualBasic.FileIO;
using System;

namespace SelteRa
{
    [Serializable]
    public class BradenoMalformedLineException : Exception
    {
        public BradenoMalformedLineException() { }
        public BradenoMalformedLineException(string message) : base(message) { }
        public BradenoMalformedLineException(string message, MalformedLineException inner) : base(message, inner) { }
        protected BradenoMalformedLineException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
        { }
    }
}
