using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core
{
	/// <summary>
	/// Eine verordnete Position auf einem Schein: wie oft, ob bewilligt, und wie viel davon noch offen ist.
	/// </summary>
	public class Verordnung : CYRIVOObject
	{
		protected Verordnung(Session session) : base(session) { }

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
			set { SetParent<PLPos>(value); }
		}

		public int? Anzahl
		{
			get { return GetValue<int?, Anzahl>(); }
			set { SetValue<Anzahl>(value); }
		}

		/// <summary>
		/// Wird keine Verordnung des Scheins mehr bewilligt, fällt das Bewilligungsdatum weg.
		/// </summary>
		public bool Bewilligt
		{
			get { return GetValue<bool, Bewilligt>(); }
			set
			{
				SetValue<Bewilligt>(value);
				if (!IsLoading && !value && Schein != null)
					Schein.CheckCancelBewilligung();
			}
		}

		public LPosEditValue LPosEditValue
		{
			get { return new LPosEditValue(PLPos); }
		}

		/// <summary>
		/// Die Position, wie sie gespeichert ist (vor einer Änderung).
		/// </summary>
		public LPosEditValue OldLPosEditValue
		{
			get { return new LPosEditValue(IsNew ? PLPos : PeekOriginalPropertyValueCYRIVOObject("PLPos") as PLPos); }
		}

		public int AnzahlOffen
		{
			get { return Schein == null ? 0 : Schein.AnzahlOffen(this); }
		}

		public bool IsOffen
		{
			get { return AnzahlOffen > 0; }
		}

		public bool IsVP => LPosEditValue.IsVP;
		public bool IsHB => LPosEditValue.IsHB;

		/// <summary>
		/// Eine Leistung der Position ist schon verrechnet.
		/// </summary>
		public bool HasFaktura
		{
			get { return Schein != null && Schein.AnzahlFakturiert(LPosEditValue) > 0; }
		}

		public override bool IsDeletable
		{
			get { return !HasFaktura && !Disposed; }
		}

		public override string ToString()
		{
			return string.Format("{0}x {1}", Anzahl, LPosEditValue.ShortName);
		}
	}

	public class Bewilligt : PropertyBaseBool
	{
		protected Bewilligt() { }
	}
}
