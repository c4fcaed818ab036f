/*
 * Small helpers for the xpo layer: a plain string list type, a formatter that ignores the format
 * string and returns the argument's ToString, and an exception whose constructors are internal.
 */
using DevExpress.Xpo;
using System;
using System.Collections.Generic;
using System.Drawing.Design;

namespace cyrivo.xpo
{
    public class PlainProperties : List<string>
    {
    }

    public class CYRIVOObjectFormatter : IFormatProvider, ICustomFormatter
    {
        public object GetFormat(Type type)
        {
            return this;
        }
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            return arg.ToString();
        }
    }

    public class CYRIVOObjectException : app.CYRIVOException
    {
        internal CYRIVOObjectException(string message) : base(message) {}
        internal CYRIVOObjectException(Exception ex) : base(ex) {}
    }

}
