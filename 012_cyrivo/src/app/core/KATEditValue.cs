/*
 * Wraps a KAT so that a missing one behaves as an empty value: ID 0, null KtgKAT, not a foreigner,
 * and empty text. Two values are equal when their IDs match, so any two empty values are equal.
 */
namespace cyrivo.app.core
{
	/// <summary>
	/// Die Versichertenkategorie eines Scheins (KAT-Liste).
	/// </summary>
	public sealed class KATEditValue
	{
		private readonly KAT _KAT;

		/// <summary>
		/// A Schein without a KATID gives an empty value; otherwise the KAT is looked up by ID in
		/// KATList.
		/// </summary>
		internal KATEditValue(Schein schein)
		{
			if (schein.KATID.HasValue)
				_KAT = KATList.GetKAT(schein.KATID.Value);
		}

		/// <summary>
		/// Die Kategorie, die ein Schein bekommen soll.
		/// </summary>
		public KATEditValue(KAT kat)
		{
			_KAT = kat;
		}

		public bool IsEmpty => _KAT == null;
		public int ID => IsEmpty ? 0 : _KAT.ID;
		public string KtgKAT => IsEmpty ? null : _KAT.KtgKAT;
		public bool IsAuslaender => !IsEmpty && _KAT.IsAuslaender;

		public override bool Equals(object obj)
		{
			KATEditValue other = obj as KATEditValue;
			return other != null && other.ID == ID;
		}

		public override int GetHashCode()
		{
			return ID;
		}

		public override string ToString()
		{
			return IsEmpty ? "" : _KAT.Bezeichnung;
		}
	}
}
