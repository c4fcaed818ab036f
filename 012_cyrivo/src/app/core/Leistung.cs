using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Eine erbrachte Leistung einer Behandlung: Position der Preisliste (PLPos), Anzahl und Preis, der
	/// Schein, auf dem sie verordnet ist, und die Rechnung, auf der sie verrechnet wurde.
	/// </summary>
	[Indices("Behandlung", "Schein", "EARechnung")]
	public class Leistung : CYRIVOObject
	{
		protected Leistung(Session session) : base(session) { }

		[Association, Persistent("FK_Behandlung")]
		public Behandlung Behandlung
		{
			get { return GetParent<Behandlung>(); }
			private set { SetParent<Behandlung>(value); }
		}

		[Association, Persistent("FK_Schein")]
		public Schein Schein
		{
			get { return GetParent<Schein>(); }
			private set { SetParent<Schein>(value); }
		}

		[Association, Persistent("FK_PLPos")]
		public PLPos PLPos
		{
			get { return GetParent<PLPos>(); }
			private set { SetParent<PLPos>(value); }
		}

		[Association, Persistent("FK_VPContract")]
		public VPContract VPContract
		{
			get { return GetParent<VPContract>(); }
			private set { SetParent<VPContract>(value); }
		}

		[Association, Persistent("FK_EARechnung")]
		public EARechnung EARechnung
		{
			get { return GetParent<EARechnung>(); }
			private set { SetParent<EARechnung>(value); }
		}

		/// <summary>
		/// The count PO stores 0 as null; a service without a count counts 0 (its Schein adds the counts up).
		/// </summary>
		public int? Anzahl
		{
			get { return GetValue<int?, Anzahl>() ?? 0; }
			set { SetValue<Anzahl>(value); }
		}

		public decimal? Preis
		{
			get { return GetValue<decimal?, Preis>(); }
			set { SetValue<Preis>(value); }
		}

		/// <summary>
		/// Anzahl mal Preis.
		/// </summary>
		public decimal GesamtBetrag
		{
			get { return (Anzahl ?? 0) * (Preis ?? 0); }
		}

		/// <summary>
		/// Um wie viel sich der Betrag seit dem Laden geändert hat.
		/// </summary>
		public decimal Differenzbetrag
		{
			get
			{
				if (Disposed || IsLoading)
					return 0m;
				decimal original = (((PropertyBaseInt)this[typeof(Anzahl).Name]).OriginalValue ?? 0) * (((PropertyBaseDecimal)this[typeof(Preis).Name]).OriginalValue ?? 0);
				return GesamtBetrag - original;
			}
		}

		/// <summary>
		/// Die Position; ihr Vertrag (VP) geht mit.
		/// </summary>
		public LPosEditValue LPosEditValue
		{
			get { return new LPosEditValue(this); }
			set
			{
				PLPos plPos = value == null || value.IsEmpty ? null : Factory.XPO.GetEOByKey<PLPos>(Session, value.PLPos.Oid);
				PLPos = plPos;
				VPContract = plPos == null ? null : plPos.VPContract;
			}
		}

		/// <summary>
		/// Der Schein, auf den die Leistung verrechnet wird; null löst sie vom Schein.
		/// </summary>
		public ScheinEditValue ScheinEditValue
		{
			get { return new ScheinEditValue(this); }
			set { Schein = value == null || value.IsEmpty ? null : Factory.XPO.GetEOByKey<Schein>(Session, value.Schein.Oid); }
		}

		public bool IsVP
		{
			get { return LPosEditValue.IsVP; }
		}

		public bool HasFaktura
		{
			get { return EARechnung != null; }
		}

		/// <summary>
		/// Die Verordnung der Position auf dem Schein ist bewilligt.
		/// </summary>
		public bool HasCHKZ
		{
			get
			{
				Verordnung vo = Schein == null ? null : Schein.GetVerordnung(LPosEditValue);
				return vo != null && vo.Bewilligt;
			}
		}

		/// <summary>
		/// Der Schein nennt eine Begründung (Diagnose).
		/// </summary>
		public bool HasGRUN
		{
			get { return Schein != null && !string.IsNullOrWhiteSpace(Schein.Diagnose); }
		}

		public override bool IsDeletable
		{
			get { return !HasFaktura && base.IsDeletable; }
		}

		public override string ToString()
		{
			return string.Format("{0}x {1}", Anzahl, LPosEditValue.ShortName);
		}
	}
}
