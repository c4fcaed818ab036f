/*
 * Holds one entry's data, compared and hashed by ID only, with static accessors that fetch fixed
 * entries from SVTList by ID.
 */
using System;
using cyrivo.repository;

namespace cyrivo.app.core {
	public class SVT {
		public int ID { get; internal set; }
		public string Name { get; internal set; }
		public string ShortName { get; internal set; }
		public string KtgSVT { get; internal set; }
		public string VSTR { get; internal set; }
		public string UID { get; internal set; }
		public DateTime? Liquidated { get; internal set; }

		/// <summary>
		/// Only a Liquidated time strictly before pointOfTime counts; checking at exactly that
		/// time, or with no Liquidated value, gives false.
		/// </summary>
		public bool IsLiquidated(DateTime pointOfTime) {
			if (this.Liquidated.HasValue) {
				return this.Liquidated.Value < pointOfTime;
			}
			return false;
		}


		/// <summary>
		/// Casts the DVPBLND member to its number and uses it as the SVTList ID, so a member with
		/// value 3 gives the same entry as BGKK.
		/// </summary>
		public static SVT GetGKKbyBLND(DVPBLND blnd) {
			return SVTList.GetSVT((int)blnd);
		}

		/// <summary>
		/// Each property below calls SVTList.GetSVT with a fixed ID from 1 to 9 on every access,
		/// without storing the result.
		/// </summary>
		public static SVT WGKK {
			get {
				return SVTList.GetSVT(1);
			}
		}
		public static SVT NOeGKK {
			get {
				return SVTList.GetSVT(2);
			}
		}
		public static SVT BGKK {
			get {
				return SVTList.GetSVT(3);
			}
		}
		public static SVT OOeGKK {
			get {
				return SVTList.GetSVT(4);
			}
		}
		public static SVT StGKK {
			get {
				return SVTList.GetSVT(5);
			}
		}
		public static SVT KGKK {
			get {
				return SVTList.GetSVT(6);
			}
		}
		public static SVT SGKK {
			get {
				return SVTList.GetSVT(7);
			}
		}
		public static SVT TGKK {
			get {
				return SVTList.GetSVT(8);
			}
		}
		public static SVT VGKK {
			get {
				return SVTList.GetSVT(9);
			}
		}

		internal SVT() {
		}

		public override bool Equals(object obj) {
			return Equals(obj as SVT);
		}

		public bool Equals(SVT obj) {
			if (obj == null) return false;
			return obj.ID == this.ID;
		}

		public override int GetHashCode() {
			return ID.GetHashCode();
		}

		public override string ToString() {
			return this.Name;
		}
	}
}
