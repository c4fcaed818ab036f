/*
 * Builds a read-only patient list for display: a raw SQL query fetches undeleted patients created
 * by every therapist who grants read permission to the chosen therapist, or to the current
 * calendar user. Rows are then reduced to one per natural person before being loaded into an
 * XPDataView. The view's columns are declared in the same order as the SELECT list, because row
 * values are positional.
 */
using drametro.helper.list;
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo.DB;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace drametro.scheduler.desktop
{
    using Session = DevExpress.Xpo.Session;
    internal static class LCPatientView
    {
        /// <summary>
        /// Because the user can change at runtime, the XPView and its data are prepared anew and
        /// returned.
        /// </summary>
        public static XPDataView NewDataView(Guid? therapistGuid = null)
        {
            XPDataView view = new XPDataView();

            // Columns must exist before LoadData, which maps each row's values to them by
            // position.
            pInitDataViewColumns(view);

            view.LoadData(pSelectData(therapistGuid));

            return view;
        }

        private static SelectedData pSelectData(Guid? therapistGuid = null)
        {
            Session ses = new Session();
            SelectedData data;
            JoinList<Guid> grantingTherapistGuids;

            try
            {
                // A null or empty GUID both fall back to the grants of the current calendar user.
                if (therapistGuid == null || Guid.Empty.Equals(therapistGuid))
                {
                    grantingTherapistGuids = LCSession.CurrentSession.CalendarUser.GetGrantingTherapistGuids(PermissionType.Read);
                }
                else
                {
                    grantingTherapistGuids = LCDBMinister.LCResources.GetLCTherapist(therapistGuid.Value).GetGrantingTherapistGuids(PermissionType.Read);
                }

                data = ses.ExecuteQuery(pGetSQL(grantingTherapistGuids));
            }
            finally
            {
                if (ses != null) ses.Dispose();
            }

            // For Guid.Empty this stays empty, so the check below never replaces a row and the
            // first row per person is kept.
            Guid thpGuid = therapistGuid == null ? LCSession.CurrentSession.CalendarUser.TherapistGuid : therapistGuid.Value;

            Dictionary<Guid, SelectStatementResultRow> calcItems = new Dictionary<Guid, SelectStatementResultRow>();
            foreach (SelectStatementResultRow item in data.ResultSet[0].Rows)
            {
                // Indexes 2 and 3 are NaturalPersonGuid and CreatorTherapistGuid in the SELECT
                // order; reordering the query breaks this.
                Guid natGuid = new Guid(((object[])item.Values)[2].ToString());
                Guid creatGuid = new Guid(((object[])item.Values)[3].ToString());
                
                // Example: rows for one person created by A, then B; with thpGuid B, B's row wins;
                // with thpGuid C, A's row stays.
                if (!calcItems.ContainsKey(natGuid))
                {
                    calcItems.Add(natGuid, item);
                }
                else
                {
                    if (!Guid.Empty.Equals(thpGuid) && creatGuid.Equals(thpGuid))
                    {
                        calcItems[natGuid] = item;
                    }
                }
            }

            return new SelectedData(new SelectStatementResult(calcItems.Values));
        }

        private static string pGetSQL(JoinList<Guid> grantingThp)
        {
            // Joining the GUIDs with "','" inside the quotes yields IN ('g1','g2') for two GUIDs.
            string sql = string.Format(@"SELECT LCPatient.OID,
					LCPatient.Guid,
					LCPatient.NaturalPersonGuid,
					LCPatient.CreatorTherapistGuid,
					LCPatient.LastName,
					LCPatient.FirstName,
					LCPatient.Phone,
					LCPatient.Email
				FROM LCPatient
				WHERE LCPatient.GCRecord IS NULL AND 
					LCPatient.CreatorTherapistGuid IN ('{0}')", grantingThp.Join("','"));

            return sql;
        }

        /// <summary>
        /// Order and types must match the SELECT columns in pGetSQL.
        /// </summary>
        private static void pInitDataViewColumns(XPDataView view)
        {
            view.AddProperty("OID", typeof(int));
            view.AddProperty("Guid", typeof(Guid));
            view.AddProperty("NaturalPersonGuid", typeof(Guid));
            view.AddProperty("CreatorTherapistGuid", typeof(Guid));
            view.AddProperty("LastName", typeof(string));
            view.AddProperty("FirstName", typeof(string));
            view.AddProperty("Phone", typeof(string));
            view.AddProperty("Email", typeof(string));
        }
    }
}
