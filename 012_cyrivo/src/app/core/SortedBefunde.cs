/*
 * A list of Befunde kept sorted by ascending Datum through SortedBefundeComparer. It exposes the
 * base SortedListChanged event under the ISortedBefundList interface, and defines the event
 * arguments for Befund changes.
 */
using System;
using System.Collections.Generic;
using cyrivo.helper.list;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    internal class SortedBefunde : SortedList<Befund>, ISortedBefundList
    {
        public SortedBefunde(SortedBefundeComparer comparer) : base(comparer) { }

        #region ISortedBefundList Members
        /// <summary>
        /// Forwards to the base event, so subscribers through the interface and through the class
        /// share one event.
        /// </summary>
        event SortedListChangedEventHandler ISortedBefundList.SortedListChanged
        {
            add { base.SortedListChanged += value; }
            remove { base.SortedListChanged -= value; }
        }
        #endregion
    }
    internal class SortedBefundeComparer : IComparer<Befund>
    {
        public int Compare(Befund x, Befund y)
        {
            // An earlier Datum sorts first; both Befunde need a Datum value.
            return x.Datum.Value.CompareTo(y.Datum.Value); // Sort Ascending by datum
        }
    }

    #region BefundeChangedEventArgs
    /// <summary>
    /// Die Argumente einer Befundänderung
    /// </summary>
    public sealed class BefundeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Der geänderte Befund
        /// </summary>
        public readonly Befund Befund;
        /// <summary>
        /// Die Art der Änderung
        /// </summary>
        public readonly BefundeChanged BefundeChanged;
        internal BefundeChangedEventArgs(Befund befund, BefundeChanged changed)
        {
            Befund = befund;
            BefundeChanged = changed;
        }
    }
    #endregion
}
