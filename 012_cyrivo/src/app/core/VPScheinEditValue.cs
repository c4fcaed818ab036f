using System;
using System.Collections.Generic;

namespace cyrivo.app.core
{
    /// <summary>
    /// Eine erweiterte Schein-Klasse mit Inhalten, die nur decodiert werden.
    /// </summary>
    public class VPScheinEditValue : ScheinEditValue
    {
        /// <summary>
        /// The slip's services under this contract, split into not yet invoiced and already
        /// invoiced.
        /// </summary>
        private readonly List<VPLeistungEditValue> _Leistungen = new List<VPLeistungEditValue>();
        private readonly List<VPLeistungEditValue> _LeistungenHasFaktura = new List<VPLeistungEditValue>();

        internal VPScheinEditValue(Leistung l) : base(l)
        {
            Validity = VPScheinInvalid.NotChecked;
        }

        /// <summary>
        /// Die Leistungen, die ihren VPContract hat, diese aber noch nicht fakturiert sind
        /// </summary>
        public List<VPLeistungEditValue> Leistungen
        {
            get
            {
                // Loads lazily on first read. If the slip has no services for this contract, the
                // scan repeats on every call.
                if (_Leistungen.Count == 0 && _LeistungenHasFaktura.Count == 0)
                {
                    foreach( Leistung l in Schein.Coll_Leistung)
                    {
                        // Only services of the slip's own contract count. Other services on the
                        // same slip are ignored.
                        if (l.VPContract == this.Schein.VPContract)
                        {
                            if (l.HasFaktura)
                            {
                                _LeistungenHasFaktura.Add(new VPLeistungEditValue(l));
                            }
                            else
                            {
                                _Leistungen.Add(new VPLeistungEditValue(l));
                            }
                        }
                    }
                }

                return _Leistungen;
            }
        }

        /// <summary>
        /// Die Leistungen, die ihren VPContract hat, diese aber schon fakturiert sind
        /// </summary>
        public List<VPLeistungEditValue> LeistungenWithFaktura
        {
            get
            {
                // Filled only as a side effect of reading Leistungen, so it is empty until then.
                return _LeistungenHasFaktura;
            }
        }

        /// <summary>
        /// Das Datum der frühesten Leistung auf dem Schein
        /// </summary>
        public DateTime BEBEG
        {
            get
            {
                return Schein.GetBehandlungsbeginn();
            }
        }

        /// <summary>
        /// Schein hat Leistungen, die schon fakturiert sind und deshalb Belegkennungen und Zwischensumme existieren.
        /// Diese Scheine müßen bei einer Korrektur ebenfalls an die Berufsvertretung übergeben werden.
        /// </summary>
        public bool HasFaktura
        {
            get
            {
                // Stays false until Leistungen has been read once.
                return _LeistungenHasFaktura.Count > 0;
            }
        }

        public bool IsNichtSelbstVersichert
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Der Validitäts-Information
        /// </summary>
        public VPScheinInvalid Validity { get; internal set; }

        /// <summary>
        /// Die ValideLeistungen 
        /// </summary>
        public List<VPLeistungEditValue> ValideLeistungen
        {
            get
            {
                // Builds a new list on every read. It only holds services already validated OK, so
                // it is empty before validation.
                var lp = new List<VPLeistungEditValue>();

                foreach(var l in Leistungen)
                {
                    if (l.Validity == VPLeistungInvalid.OK)
                    {
                        lp.Add(l);
                    }
                }
                return lp;
            }
        }
    }

    public class VPLeistungEditValue : LPosEditValue
    {
        internal VPLeistungEditValue(Leistung l) : base(l)
        {
            // Keeps the service itself for the HasCHKZ and HasGRUN checks.
            Leistung = l;
            Validity = VPLeistungInvalid.NotChecked;
        }

        public Leistung Leistung { get; private set; }

        /// <summary>
        /// Der Validitäts-Information
        /// </summary>
        public VPLeistungInvalid Validity { get; internal set; }

    }
}
