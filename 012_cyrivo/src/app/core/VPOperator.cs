using System;
using System.Collections.Generic;
using System.Linq;

namespace cyrivo.app.core
{
    /// <summary>
    /// Collection of one contract's services that have no EARechnung yet. XPO applies the criteria
    /// when the collection loads.
    /// </summary>
    public class NotInvoicedLeistung : DevExpress.Xpo.XPCollection<Leistung>
    {
        private List<VPScheinEditValue> _Scheine;
        private List<VPLeistungEditValue> _Leistungen;

        /// <summary>
        /// Filter: VPContract equals the contract's Oid and EARechnung is null. Loaded in the
        /// contract's session (a plain session cannot hold business objects).
        /// </summary>
        internal NotInvoicedLeistung(VPContract contract)
          : base(contract.Session, DevExpress.Data.Filtering.GroupOperator.Combine(DevExpress.Data.Filtering.GroupOperatorType.And,
                                                                new DevExpress.Data.Filtering.BinaryOperator("VPContract", contract.Oid, DevExpress.Data.Filtering.BinaryOperatorType.Equal),
                                                                DevExpress.Data.Filtering.CriteriaOperator.Parse("IsNull(EARechnung)")))
        {
            this.VPContract = contract;
        }

        /// <summary>
        /// Der Vertragspartner
        /// </summary>
        public VPContract VPContract { get; private set; }

        /// <summary>
        /// Der Anwender
        /// </summary>
        public Anwender Anwender
        {
            get
            {
                return VPContract.Anwender;
            }
        }

        public List<VPScheinEditValue> Scheine
        {
            get
            {
                // Wenn _Scheine noch nicht initialisiert wurde, jetzt wird die Initialisierung ausgeführt
                if (_Scheine == null)
                {
                    // Builds once and is not refreshed. If Leistungen is still empty it is filled
                    // in the same pass, so the services are read only once.
                    bool bl = _Leistungen == null;
                    if (bl)
                    {
                        _Leistungen = new List<VPLeistungEditValue>();
                    }
                    _Scheine = new List<VPScheinEditValue>();

                    foreach ( Leistung l in this)
                    {
                        if (bl)
                        {
                            _Leistungen.Add(new VPLeistungEditValue(l));
                        }

                        // Services without a slip appear in Leistungen but never in Scheine.
                        if (l.Schein != null)
                        {
                            VPScheinEditValue se = new VPScheinEditValue(l);
                            // Contains uses the editors' Equals. There is one entry per slip only
                            // if that comparison matches the underlying slip.
                            if (!_Scheine.Contains(se))
                            {
                                _Scheine.Add(se);
                            }
                        }
                    }
                }

                // Liste der beinhaltenden Scheine übergeben
                return _Scheine;
            }
        }

        public List<VPLeistungEditValue> Leistungen
        {
            get
            {
                // Wenn _Leistungen noch nicht initialisiert wurde, jetzt wird die Initialisierung ausgeführt
                if (_Leistungen == null)
                {
                    _Leistungen = new List<VPLeistungEditValue>();
                    foreach (Leistung l in this)
                    {
                        _Leistungen.Add(new VPLeistungEditValue(l));
                    }
                }

                // Liste der beinhaltenden Leistungen übergeben
                return _Leistungen;
            }
        }
    }

    /// <summary>
    /// Hauptklasse zur Abwicklung der Verrechnung mit Vertragspartnern
    /// </summary>
    public class VPOperator
    {
        public VPOperator(VPContract contract)
        {
            this.VPContract = contract;
        }

        /// <summary>
        /// Der Vertragspartner
        /// </summary>
        public VPContract VPContract { get; private set; }

        /// <summary>
        /// Order: gather open services, validate their slips, then build the billing run from the
        /// valid slips only and export it.
        /// </summary>
        private void Process()
        {
            var ninv = new NotInvoicedLeistung(VPContract);

            IVPFaktura faktura = VPFactory.GetVPFaktura(VPContract);

            faktura.ValidateScheine(ninv.Scheine);

            IVPExporter exporter = VPExportFactory.GetVPExporter(VPAbrechnung.CommitAbrechnung(faktura.ValidatedScheine));

            exporter.Export();

        }
    }
}
