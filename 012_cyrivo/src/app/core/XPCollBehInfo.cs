/*
 * Builds one BehInfo row per treatment of a Serie, with one assessment deciding the columns. That
 * assessment is the first treatment's, or the supplied default when the Serie has no treatments.
 * Each treatment's PropertyChanged is hooked and the treatment is kept by Oid, so the matching row
 * can be refreshed and the hook removed later. BehandlungProvider calls OnChanged after an add or
 * remove, which adds or removes the row and its hook. Dispose removes all hooks and disposes the
 * rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Xpo;
using cyrivo.helper;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    /// <summary>
    /// The Behandlung collection used for the Behandlung dokumentation.
    /// </summary>
    public class XPCollBehInfo : XPCollection<BehInfo>
    {
        private Boolean _Disposed = false;
        /// <summary>
        /// Treatments whose PropertyChanged is hooked, keyed by Oid, so the handlers can be removed
        /// on removal and on dispose.
        /// </summary>
        private readonly Dictionary<int, Behandlung> _Observed = new Dictionary<int, Behandlung>();

        // CTORS
        // internal, da das Assessment zurückverfolgt werden muss! (auch bereits am Serie Modul tauglich)
        //
        internal XPCollBehInfo(Serie serie, Assessment defaultAssessment)
        {
            Serie = serie;
            BehandlungProvider = serie.BehandlungProvider;

            if (BehandlungProvider.Count == 0)
            {
                Assessment = defaultAssessment; // definiert die Spalten der Dokumentation
            }
            else
            {
                // The first treatment's assessment is used even when a default is supplied.
                Assessment = ((Behandlung)BehandlungProvider[0]).Assessment; // definiert die Spalten der Dokumentation
            }

            pFillUpCollection();
        }

        // PROPERTIES
        //
        public Serie Serie { get; private set; }

        internal BehandlungProvider BehandlungProvider { get; private set; }

        public Assessment Assessment { get; private set; }

        // METHODS
        //
        private void pFillUpCollection()
        {
            // für jede einzelne Behandlung wird für's erste eine hypothetische Dokumentation erstellt
            // hier: Zeile wird von oben nach unten gefüllt
            //
            int coll_ai_Count = Assessment.Coll_AssessmentItem.Count;

            foreach (Behandlung beh in BehandlungProvider)
            {
                pAddBehandlung(beh, coll_ai_Count);
            }
        }

        // IDisposable
        //
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                try
                {
                    if (disposing)
                    {
                        // Removes the hooks so the treatments no longer hold references to this
                        // collection.
                        foreach (var beh in _Observed.Values)
                        {
                            beh.PropertyChanged -= pBehandlung_PropertyChanged;
                        }
                        _Observed.Clear();

                        Serie = null;
                        BehandlungProvider = null;
                        Assessment = null;

                        foreach (var item in this)
                        {
                            item.Dispose();
                        }
                    }
                }
                finally
                {
                    // _Disposed is set and base.Dispose runs even if removing hooks or disposing
                    // rows throws.
                    _Disposed = true;
                    base.Dispose(disposing);
                }
            }
        }

        private void pAddBehandlung(int behandlungOid)
        {
            // The treatment is looked up in the provider by Oid, and the item count is read again
            // from the assessment.
            pAddBehandlung((Behandlung)BehandlungProvider.Lookup(behandlungOid), Assessment.Coll_AssessmentItem.Count);
        }


        private void pAddBehandlung(Behandlung behandlung, int itemCount)
        {
            // Each row is created with as many items as the assessment has, then filled from the
            // treatment.
            BehInfo behDokInfo = BehInfo.NewBehDokInfo(Session, itemCount);
            behDokInfo.Initialize(behandlung, Assessment);

            Add(behDokInfo);

            // Änderungen der Behandlung an die Liste zurückmelden
            behandlung.PropertyChanged += pBehandlung_PropertyChanged;
            _Observed[behandlung.Oid] = behandlung;
        }

        private void pBehandlung_PropertyChanged(object s, PropertyChangedEventArgs e)
        {
            // Every property change of a treatment raises ItemChanged for that treatment's row.
            InvokeListChanged(ListChangedType.ItemChanged, pGetIndexOf(s as Behandlung));
        }

        private int pGetIndexOf(Behandlung behandlung)
        {
            // Unknown or deleted treatments map to index 0, so row 0 is refreshed instead.
            if (behandlung == null || behandlung.IsDeleted)
            {
                return 0;
            }

            for (int i = 0; i < Count; i++)
            {
                // Rows are matched by comparing their Oid with the treatment's Oid.
                if (this[i].Oid == behandlung.Oid)
                {
                    return i;
                }
            }

            return 0;
        }

        internal void OnChanged(int behandlungOid, BehandlungChanged changed)
        {
            // Only Added and Deleted change the rows; other kinds of change are ignored here.
            if (changed == BehandlungChanged.Added)
            {
                pAddBehandlung(behandlungOid);
            }
            else
                if (changed == BehandlungChanged.Deleted)
            {
                pRemoveBehandlung(behandlungOid);
            }
        }

        private void pRemoveBehandlung(int behandlungOid)
        {
            Behandlung observed;
            // The hook is removed before the row, using the treatment kept under that Oid.
            if (_Observed.TryGetValue(behandlungOid, out observed))
            {
                observed.PropertyChanged -= pBehandlung_PropertyChanged;
                _Observed.Remove(behandlungOid);
            }

            for (int i = 0; i < Count; i++)
            {
                if (this[i].Oid == behandlungOid)
                {
                    this.Remove(this[i]);
                }
            }
        }
    }
}
