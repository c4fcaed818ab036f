/*
 * Exception carrying only a message, thrown by the assessment management code.
 */
using System;

namespace cyrivo.app.core
{
    public class AssessmentMinisterException : Exception
    {
        public AssessmentMinisterException(string message) : base(message) { }
    }
}
