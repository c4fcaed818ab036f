/*
 * Defines date and time property types: Beginn must not be empty, and SystemDatum is a timestamp
 * that is written only once.
 */
using DevExpress.Xpo;
using System;
using cyrivo.xpo;
using cyrivo.xpo.validation;

namespace cyrivo.app.core
{
    public class Datum : PropertyBaseDateTime
    {
        public Datum() { }
    }
    public class Beginn : PropertyBaseDateTimeNotEmpty
    {
        public Beginn() { }
    }
    public class Ende : PropertyBaseDateTime
    {
        public Ende() { }
    }
    public class SystemDatum : PropertyBaseDateTime
    {
        public SystemDatum() { }
        /// <summary>
        /// Every assignment ignores the given value. While no date later than MinValue is stored,
        /// it stamps DateTime.Now; after that it does nothing.
        /// </summary>
        public override DateTime? Value
        {
            get { return base.Value; }
            set
            {
                if (base.Value.GetValueOrDefault() > DateTime.MinValue)
                {
                    return; 
                }
                base.Value = DateTime.Now;
            }
        }
    }
}
