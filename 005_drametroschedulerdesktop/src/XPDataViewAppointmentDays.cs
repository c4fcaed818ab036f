/*
 * Finds the days that have appointments between StartDate and EndDate. It runs a raw SQL query
 * over LCAppointment rows whose GCRecord is null and loads the start values into a single-column
 * data view. Setting either date to a different calendar day marks the data stale.
 * AppointmentDataView then runs the query in a new Session and rebuilds the view, and Contains
 * scans that view for a given date.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using System;

namespace drametro.scheduler.desktop
{
    using Session = DevExpress.Xpo.Session;
    internal class XPDataViewAppointmentDays
    {
        DateTime _StartDate;
        DateTime _EndDate;

        XPDataView _XPDataView;

        bool _DateTimeChanged;

        public DateTime StartDate
        {
            set
            {
                // Only the date part counts: a new time on the same day neither changes the stored
                // value nor triggers a reload.
                if (value.Date == _StartDate.Date)
                    return;
                _StartDate = value;
                _DateTimeChanged = true;
            }
            get
            {
                return _StartDate;
            }
        }

        public DateTime EndDate
        {
            set
            {
                if (value.Date == _EndDate.Date)
                    return;
                _EndDate = value;
                _DateTimeChanged = true;
            }
            get
            {
                return _EndDate;
            }
        }

        public bool Contains(DateTime date)
        {
            // Each row's date part is compared with the given date's, so any time on that day
            // matches. Reading AppointmentDataView here runs the query first if a date has
            // changed.
            foreach (DataViewRecord r in this.AppointmentDataView)
            {
                if (((DateTime)(r[0])).Date == date.Date)
                    return true;
            }
            return false;
        }

        public string SQL
        {
            get
            {
                // DISTINCT applies to full start timestamps, so a day with several appointments
                // can give several rows, and Contains needs only one. Both bounds are inclusive
                // and are written as yyyy-MM-dd HH:mm:ss text through DBFormat.
                string sql =
                "SELECT DISTINCT LCAppointment.Start AS Datum FROM LCAppointment WHERE LCAppointment.GCRecord Is Null AND " +
                string.Format("LCAppointment.Start >= '{0}'", DBFormat.ConvertDateTimeToISO8601String(_StartDate)) + " AND " +
                string.Format("LCAppointment.Start <= '{0}'", DBFormat.ConvertDateTimeToISO8601String(_EndDate)) + " " +
                "ORDER BY LCAppointment.Start";
                return sql;
            }
        }

        public XPDataView AppointmentDataView
        {
            get
            {
                // Until a date has been set, _XPDataView is null.
                if (_DateTimeChanged)
                {
                    Session session = new Session();
                    SelectedData selectedData = session.ExecuteQuery(SQL);
                    _XPDataView = CreateDataView(selectedData);
                }
                return _XPDataView;
            }
        }

        private XPDataView CreateDataView(SelectedData resultSet)
        {
            XPDataView dataView = new XPDataView();
            dataView.CaseSensitive = false;
            InitDataViewColumns(dataView);
            dataView.LoadData(resultSet);
            return dataView;
        }

        private void InitDataViewColumns(XPDataView view)
        {
            // Defines the single Datum column that the query's one selected column is loaded into;
            // Contains reads it as column 0.
            view.AddProperty("Datum", typeof(DateTime));
        }
    }
}
