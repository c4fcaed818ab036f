using System;
using cyrivo.repository;

namespace cyrivo.app.core {
	public class KAT {
		public int ID { get; internal set; }
		public string KtgKAT { get; internal set; }
		public string Bezeichnung { get; internal set; }
		public int Code { get; internal set; }
		public string ISOA2 { get; internal set; }
		public string ISOA3 { get; internal set; }
		public DateTime? Liquidated { get; internal set; }





		/// <summary>
		/// True when ISOA2 is null or empty, so a category without a two-letter code counts as
		/// foreign.
		/// </summary>
		public bool IsAuslaender {
			get {
				return string.IsNullOrEmpty(this.ISOA2);
			}
		}

		public bool IsEKVK { get { return KtgKAT == "EKVK"; } }

		internal KAT() {
		}

		/// <summary>
		/// A null katID, or one not in the list, leaves every property at its default, so ID is 0. Otherwise it copies the
		/// fields of the listed KAT, which makes a separate object equal to it by ID.
		/// </summary>
		internal KAT(int? katID) {
			if (!katID.HasValue) return;
			
			var kat = KATList.GetKAT(katID.Value);
			if (kat == null) return;
			this.ID = kat.ID;
			this.KtgKAT = kat.KtgKAT;
			this.Bezeichnung = kat.Bezeichnung;
			this.Code = kat.Code;
			this.ISOA2 = kat.ISOA2;
			this.ISOA3 = kat.ISOA3;
			this.Liquidated = kat.Liquidated;
		}
		public override bool Equals(object obj) {
			return Equals(obj as KAT);
		}

		public bool Equals(KAT obj) {
			if (obj == null) return false;
			return obj.ID == this.ID;
		}

		public override int GetHashCode() {
			return ID.GetHashCode();
		}

		public override string ToString() {
			return Bezeichnung;
		}
	}
}
