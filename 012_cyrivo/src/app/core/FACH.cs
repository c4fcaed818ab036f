/*
 * Holds one entry's fields, settable only within the assembly; two instances are equal and hash
 * alike whenever their ID values match, whatever their other fields hold.
 */
using System;
using cyrivo.repository;

namespace cyrivo.app.core {
	public sealed class FACH {
		public int ID { get; internal set; }
		public int KtgNr { get; internal set; }
		public string KtgFACH { get; internal set; }
		public string Bezeichnung { get; internal set; }
		public int Code { get; internal set; }
		public DateTime? Liquidated { get; internal set; }

		internal FACH() {
		}

		public override bool Equals(object obj) {
			return Equals(obj as FACH);
		}

		public bool Equals(FACH obj) {
			if (obj == null) return false;
			return obj.ID == this.ID;
		}

		public override int GetHashCode() {
			return ID.GetHashCode();
		}


		/// <summary>
		/// Returns null when Bezeichnung was never set.
		/// </summary>
		public override string ToString() {
			return Bezeichnung;
		}
	}
}
