/*
 * Wraps a possibly null PLPos so callers never touch it directly. When it is empty, every text
 * getter returns an empty string, Dauer returns 0 and every flag returns false. Equality and the
 * hash code rest on the PLPos Oid, so values built from different loads of the same position count
 * as equal.
 */
using System;

namespace cyrivo.app.core
{
	/// <summary>
	/// Die Position der Preisliste einer Leistung oder Verordnung; gleich ist, was dieselbe Position meint.
	/// </summary>
	public class LPosEditValue
	{
		public LPosEditValue(PLPos plPos)
		{
			PLPos = plPos;
		}

		internal LPosEditValue(Leistung l) : this(l.PLPos) { }

		public PLPos PLPos { get; }

		public bool IsEmpty => PLPos == null;
		public string ShortName => IsEmpty ? "" : PLPos.ShortName;
		public string Bezeichnung => IsEmpty ? "" : PLPos.Bezeichnung;
		public string PosCode => IsEmpty ? "" : PLPos.PosCode;
		public int Dauer => IsEmpty ? 0 : PLPos.Dauer ?? 0;
		public bool IsVP => !IsEmpty && PLPos.IsVP;
		public bool IsHB => !IsEmpty && PLPos.IsHB;
		public bool IsKm => !IsEmpty && PLPos.IsKm;
		public bool IsCHKZ => !IsEmpty && PLPos.IsCHKZ;
		public bool IsGRUN => !IsEmpty && PLPos.IsGRUN;

		public bool IsObsoletAtThisDate(DateTime date)
		{
			return !IsEmpty && PLPos.IsObsoletAtThisDate(date);
		}

		public override bool Equals(object obj)
		{
			LPosEditValue other = obj as LPosEditValue;
			if (other == null)
				return false;
			// Two empty values are equal; an empty value and a filled one never are.
			if (other.IsEmpty || IsEmpty)
				return other.IsEmpty && IsEmpty;
			return other.PLPos.Oid == PLPos.Oid;
		}

		public override int GetHashCode()
		{
			return IsEmpty ? 0 : PLPos.Oid;
		}

		public override string ToString()
		{
			return ShortName;
		}
	}
}
