/*
 * An exception that carries only a message, with no extra data.
 */
using System;

namespace cyrivo.winform
{
    public class SideBarException : Exception
    {
        public SideBarException(string message) : base(message)
        { 
        }
    }
}
