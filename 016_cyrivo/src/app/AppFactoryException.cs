/*
 * Exception that carries only a message, thrown by the factory's lookups and creations.
 */
using System;

namespace cyrivo.app
{
    public sealed class AppFactoryException : Exception
    {
        public AppFactoryException(string message) : base(message) { }
    }
}
