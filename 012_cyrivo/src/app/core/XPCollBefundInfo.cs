/*
 * An XPCollection of BefundInfo rows, one per AssessmentItem of a single Assessment, built over a
 * shared SortedBefunde list. It subscribes to each Befund's OnDatumChanged and ItemChanged events,
 * and to the list's SortedListChanged event so these subscriptions follow added and removed
 * Befunde. A date change re-sorts the list; an item change refreshes every row. Both raise
 * BefundInfoChanged, which BefundProvider also raises for additions and deletions through
 * OnChanged. Dispose detaches every handler.
 */
using System;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using cyrivo.xpo;
using cyrivo.helper.list;
using System.Linq;

namespace cyrivo.app.core
{
    /// <summary>
    /// Repräsentiert einen Befund eines Befundparameters ( der Serie )
    /// </summary>
    public class XPCollBefundInfo : XPCollection<BefundInfo>
    {
        #region Members
        private bool _Disposed;
        /// <summary>
        /// This is the same list instance that BefundProvider caches, so its additions and removals
        /// arrive here through SortedListChanged.
        /// </summary>
        private SortedBefunde _SortedBefunde;
        #endregion
        /// <summary>
        /// The list must hold at least one Befund, because the Assessment is read from element 0.
        /// </summary>
        internal XPCollBefundInfo(SortedBefunde sortedBefunde)
        {
            _SortedBefunde = sortedBefunde;
            pDelegateOnItemOrDatumChanged();
            _SortedBefunde.SortedListChanged += pSortedBefundeChanged;
            Assessment = _SortedBefunde[0].Assessment;
            pFillUpBefundInfo();
            // Hides two columns. For example, "A;ValueRange;B;Bezeichnung" becomes "A;B".
            DisplayableProperties = DisplayableProperties.Replace(";ValueRange", "").Replace(";Bezeichnung", "");
        }

        private void pFillUpBefundInfo()
        {
            for (int i = 0; i < Assessment.Coll_AssessmentItem.Count; i++)
            {
                // Each row is created with the Befund count at construction time and receives its
                // item index and the shared list.
                BefundInfo newInfo = BefundInfo.NewBefundInfo(Session, _SortedBefunde.Count);
                newInfo.Initialize(i, _SortedBefunde);
                Add(newInfo);
            }
        }

        private void pDelegateOnItemOrDatumChanged()
        {
            int tmpSerieOid = -1;
            bool sameSerie = true;
            foreach (Befund befund in _SortedBefunde)
            {
                // Removing before adding keeps each handler attached only once, even if this
                // method runs again.
                befund.OnDatumChanged -= pBefundDatumChanged;
                befund.ItemChanged -= pBefundItemChanged;
                befund.OnDatumChanged += pBefundDatumChanged;
                befund.ItemChanged += pBefundItemChanged;

                // Serie is set only when all Befunde share one Serie Oid. For example, Oids 5 and
                // 5 set it, while 5 and 7 leave it null.
                if (tmpSerieOid == -1)
                    tmpSerieOid = befund.Serie.Oid;
                else if (tmpSerieOid != befund.Serie.Oid)
                    sameSerie = false;
            }
            if (sameSerie)
                Serie = _SortedBefunde[0].Serie;
        }

        private void pSortedBefundeChanged(EventArgs e)
        {
            // Keeps event subscriptions in step with list membership.
            var args = (SortedListChangedEventArgs<Befund>)e;
            if (args.ChangedType == SortedListChangedType.ItemAdded)
            {
                args.Item.OnDatumChanged += pBefundDatumChanged;
                args.Item.ItemChanged += pBefundItemChanged;
            }
            else if (args.ChangedType == SortedListChangedType.ItemDeleted)
            {
                args.Item.OnDatumChanged -= pBefundDatumChanged;
                args.Item.ItemChanged -= pBefundItemChanged;
            }
        }

        /// <summary>
        /// Gibt die belegten Ressourcen frei
        /// </summary>
        /// <param name="disposing">Sind gerade benutzerdefinierte Ressourcen freizugeben</param>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                try
                {
                    // Handlers are detached before the list reference is dropped. The finally
                    // block marks the collection disposed and calls base disposal even if a row's
                    // Dispose throws.
                    if (disposing)
                    {
                        Assessment = null;
                        foreach (var item in this)
                        {
                            item.Dispose();
                        }
                        if (_SortedBefunde != null)
                        {
                            foreach (var befundOfSameAssessment in _SortedBefunde)
                            {
                                befundOfSameAssessment.OnDatumChanged -= pBefundDatumChanged;
                                befundOfSameAssessment.ItemChanged -= pBefundItemChanged;
                            }
                            _SortedBefunde.SortedListChanged -= pSortedBefundeChanged;
                            _SortedBefunde = null;
                        }
                        Serie = null;
                    }
                }
                finally
                {
                    _Disposed = true;
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// Die Serie
        /// </summary>
        public Serie Serie { get; private set; }
        /// <summary>
        /// Der Assessment der Kollektion
        /// </summary>
        public Assessment Assessment { get; private set; }
        /// <summary>
        /// Die Anzahl der Befunde
        /// </summary>
        public int BefundCount { get { return _SortedBefunde.Count; } }

        #region Befund Info
        private void pBefundDatumChanged(BefundungBase obj)
        {
            // The list is re-sorted first, so listeners see the new date order.
            _SortedBefunde.Sort();
            OnChanged(obj as Befund, BefundeChanged.DatumChanged);
        }

        private void pBefundItemChanged(BefundungBase obj)
        {
            // Every row refreshes its value for the changed Befund.
            foreach (var item in this)
            {
                item.Refresh(obj as Befund);
            }
            OnChanged(obj as Befund, BefundeChanged.ItemChanged);
        }
        /// <summary>
        /// Nothing happens when no handler is attached.
        /// </summary>
        internal void OnChanged(Befund befund, BefundeChanged changed)
        {
            if (BefundInfoChanged != null)
                BefundInfoChanged(new BefundeChangedEventArgs(befund, changed));
        }
        /// <summary>
        /// Den BefundInfoChanged
        /// </summary>
        public event BefundeChangedEventHandler BefundInfoChanged;
        #endregion
    }
}
