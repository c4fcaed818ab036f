/*
 * Caches the KAT table from an external SQLite source on first access and serves ID lookups and
 * per-category views from it. Each filter runs over the cached list, so after the first load no
 * further reads hit the source.
 */
using System.Collections.Generic;
using System.Data;
using cyrivo.app.list;
using cyrivo.helper.list;

namespace cyrivo.app.core
{
    public sealed class KATList : JoinList<KAT>, IDevXListEditorDataSource
	{
		internal KATList() : base() { }
		internal KATList(IList<KAT> list) : base(list) { }

		private static KATList _KATs;
		public static KATList KATs
		{
			get
			{
				if (_KATs == null)
				{
					_KATs = new KATList();
					try
					{
						IExternDataTable table = ExternListData.Loader["KAT.sqlite"];
						if (table.State == ExternDataTableState.Available)
						{
							foreach (DataRow row in table.Rows)
							{
								// ID and Code are parsed from text and the name columns are cast
								// directly, so a bad value throws and reaches the catch below. The
								// ISO columns go through helper.String.IfNull instead.
								KAT newKAT = new KAT
								{
									ID = int.Parse(row["ID"].ToString()),
									KtgKAT = (string)row["KtgKAT"],
									Bezeichnung = (string)row["Bezeichnung"],
									Code = int.Parse(row["Code"].ToString()),
									ISOA2 = helper.String.IfNull(row["ISO-A2"]),
									ISOA3 = helper.String.IfNull(row["ISO-A3"])
								};

								string stampString = helper.String.IfNull(row["Liquidated"]);
								if (stampString != "")
								{
									newKAT.Liquidated = System.DateTime.Parse(stampString, new System.Globalization.CultureInfo(""));
								}
								_KATs.Add(newKAT);
							}
						}
					}
					catch (System.Exception)
					{
						// Discards the partially loaded rows, leaving an empty cache, then
						// rethrows. Later reads get the empty list and do not reload.
						_KATs = new KATList();
						throw;
					}
				}
				return _KATs;
			}
		}

		/// <summary>
		/// The three category views return only entries without a Liquidated stamp. Only EKVKKATs
		/// wraps its result in a KATList, which carries DisplayMember for the list editor.
		/// </summary>
		public static List<KAT> VersichertenkategorieKATs
		{
			get
			{
				return KATs.FindAll(kat => (kat.KtgKAT == "Versichertenkategorie" && kat.Liquidated == null));
			}
		}
		public static KATList EKVKKATs
		{
			get
			{
				return new KATList(KATs.FindAll(kat => (kat.KtgKAT == "EKVK" && kat.Liquidated == null)));
			}
		}
		public static List<KAT> ZwStaatBetreuungKATs
		{
			get
			{
				return KATs.FindAll(kat => (kat.KtgKAT == "Zwischenstaatliche Betreuung" && kat.Liquidated == null));
			}
		}

		public static List<KAT> LiquidatedKATs
		{
			get
			{
				return KATs.FindAll(kat => (kat.Liquidated != null));
			}
		}

		/// <summary>
		/// IDs below 1 return null; otherwise the first KAT with that ID is returned, or null.
		/// </summary>
		public static KAT GetKAT(int katID)
		{
			if (katID < 1)
			{
				return null;
			}
			return KATs.Find(kat => (kat.ID == katID));
		}

		public string DisplayMember { get { return "Bezeichnung"; } }
	}
}
