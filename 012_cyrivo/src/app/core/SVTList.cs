/*
 * Caches the SVT table from an external SQLite source on first access and offers lookups plus
 * active, liquidated and frequently used subsets. FrequentSVTs also queries the Schein table
 * through its own XPO Session and maps the returned IDs back onto the cached list.
 */
using System.Collections.Generic;
using System.Data;
using cyrivo.app.list;
using cyrivo.helper.list;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;

namespace cyrivo.app.core
{
    public sealed class SVTList : JoinList<SVT>, IDevXListEditorDataSource
	{
		internal SVTList() : base() { }

		private static SVTList _SVTs;
		public static SVTList SVTs
		{
			get
			{
				if (_SVTs == null)
				{
					_SVTs = new SVTList();
					try
					{
						IExternDataTable table = ExternListData.Loader["SVT.sqlite"];
						if (table.State == ExternDataTableState.Available)
						{
							foreach (DataRow row in table.Rows)
							{
								SVT newSVT = new SVT
								{
									ID = int.Parse(row["ID"].ToString()),
									KtgSVT = (string)row["KtgSVT"],
									Name = (string)row["Name"],
									ShortName = (string)row["ShortName"],
									VSTR = row["VSTR"].ToString(),
									UID = row["UID"].ToString()
								};

								string stampString = helper.String.IfNull(row["Liquidated"]);
								if (stampString != "")
								{
									newSVT.Liquidated = System.DateTime.Parse(stampString, new System.Globalization.CultureInfo(""));
								}
								_SVTs.Add(newSVT);
							}
						}
					}
					catch (System.Exception)
					{
						// On any load failure the cache is reset to an empty list and the
						// exception is rethrown; that empty list is kept for later calls.
						_SVTs = new SVTList();
						throw;
					}
				}
				return _SVTs;
			}
		}

		public static List<SVT> LiquidatedSVTs
		{
			get
			{
				return SVTs.FindAll(kk => (kk.Liquidated != null));
			}
		}
		public static List<SVT> RecentSVTs
		{
			get
			{
				// Entries without a Liquidated stamp are the current ones.
				return SVTs.FindAll(kk => (kk.Liquidated == null));
			}
		}
		public static List<SVT> FrequentSVTs
		{
			get
			{
				List<SVT> theFrequentSVTs = new List<SVT>();
				// Counts Schein rows per SVTID, skipping null IDs and rows XPO marked as deleted
				// (GCRecord set). It keeps IDs used more than five times and returns the ten most
				// used, in descending order. For example, counts of 12, 7 and 4 yield two IDs.
				string myQuery = @"SELECT TOP 10 Schein.SVTID, Count(Schein.SVTID) AS AnzahlKK FROM Schein GROUP BY Schein.SVTID, Schein.GCRecord HAVING (Schein.SVTID IS NOT NULL) AND (GCRecord IS NULL) AND ((Count(Schein.SVTID))>5)ORDER BY Count(Schein.SVTID) DESC";
				// The session exists only for this query and is disposed afterwards.
				using (Session mySession = new Session())
				{
					SelectedData queryResult = mySession.ExecuteQuery(myQuery);
					for (int rowIndex = 0; rowIndex < queryResult.ResultSet[0].Rows.Length; rowIndex++)
					{
						// The first column of each row is the SVTID, read as int; the query's
						// order is kept.
						int mySVTID = (int)queryResult.ResultSet[0].Rows[rowIndex].Values[0];
						theFrequentSVTs.Add(SVTs.Find(kk => (kk.ID == mySVTID)));
					}
				}
				return theFrequentSVTs;
			}
		}

		/// <summary>
		/// IDs below 1 return null without searching.
		/// </summary>
		public static SVT GetSVT(int svtID)
		{
			if (svtID < 1) return null;
			return SVTs.Find(kk => (kk.ID == svtID));
		}

		public string DisplayMember { get { return "ShortName"; } }
	}
}
