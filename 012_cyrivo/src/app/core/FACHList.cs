/*
 * Loads the FACH table from an external SQLite source once into a static cache and answers lookups
 * and filtered views from it. Every accessor goes through FACHs, so the first access of any of
 * them triggers the load.
 */
using System.Collections.Generic;
using System.Data;
using cyrivo.app.list;
using cyrivo.helper.list;

namespace cyrivo.app.core
{
    public sealed class FACHList : JoinList<FACH>, IDevXListEditorDataSource
	{
		internal FACHList() : base() { }
		internal FACHList(IList<FACH> list) : base(list) { }

		private static FACHList _FACHList;
		public static FACHList FACHs
		{
			get
			{
				if (_FACHList == null)
				{
					// The cache is set before loading, so later calls see an empty list
					// rather than reloading if the table is unavailable.
					_FACHList = new FACHList();
					try
					{
						IExternDataTable table = ExternListData.Loader["FACH.sqlite"];
						if (table.State == ExternDataTableState.Available)
						{
							foreach (DataRow row in table.Rows)
							{
								FACH newFACH = new FACH
								{
									ID = int.Parse(row["ID"].ToString()),
									KtgNr = int.Parse(row["KtgNr"].ToString()),
									KtgFACH = (string)row["KtgFACH"],
									Bezeichnung = (string)row["Bezeichnung"],
									Code = int.Parse(row["Code"].ToString())
								};

								// Rows without a Liquidated stamp keep Liquidated null, which the
								// filters below treat as active.
								string stampString = helper.String.IfNull(row["Liquidated"]);
								if (stampString != "")
								{
									newFACH.Liquidated = System.DateTime.Parse(stampString, new System.Globalization.CultureInfo(""));
								}
								_FACHList.Add(newFACH);
							}
						}
					}
					catch (System.Exception)
					{
						// A parse or cast error discards the rows added so far, leaving an empty
						// cache before rethrowing. Later calls return that empty list without
						// retrying.
						_FACHList = new FACHList();
						throw;
					}
				}
				return _FACHList;
			}
		}

		public static FACHList TherapieFACHs
		{
			get
			{
				// Returns the active "Therapie" entries wrapped in a FACHList, so the list editor
				// gets DisplayMember.
				return new FACHList(FACHs.FindAll(fach => (fach.KtgFACH == "Therapie" && fach.Liquidated == null)));
			}
		}

		public static List<FACH> LiquidatedFACHs
		{
			get
			{
				return FACHs.FindAll(fach => (fach.Liquidated != null));
			}
		}

		/// <summary>
		/// IDs below 1 return null without searching; otherwise the first match is returned, or
		/// null.
		/// </summary>
		public static FACH GetFACHbyID(int katID)
		{
			if (katID < 1)
			{
				return null;
			}
			return FACHs.Find(fach => (fach.ID == katID));
		}

		public static FACH GetFACHbyCode(int codeFACH)
		{
			if (codeFACH < 1)
			{
				return null;
			}
			return FACHs.Find(fach => (fach.Code == codeFACH));
		}

		public string DisplayMember { get { return "Bezeichnung"; } }
	}
}
