/*
 * Turns appointment search settings (date range, therapist, room, name and subject text) into a
 * DevExpress criteria tree for filtering appointments, and into a German sentence describing that
 * search. HasCriteria decides whether any setting counts; FilterCriteria reads it first and only
 * then ANDs one condition per set field. ToString reads the same fields to build the matching
 * description.
 */
using drametro.helper;
using drametro.helper.list;
using DevExpress.Data.Filtering;
using DevExpress.XtraScheduler;
using System;
using System.Collections.Generic;
using System.Linq;

namespace drametro.scheduler.desktop
{
    class FilterGenerator
    {
        public int TherapistOid { get; set; } = -1;
        public int RoomOid { get; set; } = -1;

        private DateTime? _DateStart;
        public DateTime? DateStart
        {
            get { return _DateStart; }
            set { _DateStart = value; }
        }

        private DateTime? _DateEnd;
        public DateTime? DateEnd
        {
            get { return _DateEnd; }
            set { _DateEnd = value; }
        }
        public string Name { get; set; }
        public string Subject { get; set; }

        /// <summary>
        /// True as soon as one setting is active: either date bound, search text of at least two
        /// characters in total across Name and Subject, or a positive therapist or room id.
        /// </summary>
        public bool HasCriteria
        {
            get
            {
                if (_DateStart.HasValue) return true;
                if (_DateEnd.HasValue) return true;
                if (!IsSearchTextTooShort) return true;
                if (TherapistOid > 0 || RoomOid > 0) return true;
                return false;
            }
        }
        public bool IsSearchTextTooShort
        {
            // Adds the lengths of the helper-normalised Name and Subject, so "a" plus "b" counts
            // as 2 and is not too short.
            get { return (drametro.helper.String.IfNull(Name, true).Length + drametro.helper.String.IfNull(Subject, true).Length) < 2; }
        }

        public DevExpress.Data.Filtering.CriteriaOperator FilterCriteria
        {
            get
            {
                // Without any active setting, a single fixed comparison on TherapistOid is
                // returned instead of an empty AND.
                if (!HasCriteria)
                {
                    return new BinaryOperator("TherapistOid", -10);
                }
                List<CriteriaOperator> criteria = new List<CriteriaOperator>();

                if (_DateStart.HasValue) criteria.Add(new BinaryOperator("Start", _DateStart.Value, BinaryOperatorType.GreaterOrEqual));
                // Makes the end bound inclusive for the whole day: any DateEnd time, such as
                // 14:00, becomes 23:59:59 of that same day.
                if (_DateEnd.HasValue) criteria.Add(new BinaryOperator("End", _DateEnd.Value.Date.AddDays(1).AddSeconds(-1), BinaryOperatorType.LessOrEqual));

                if (TherapistOid > 0) criteria.Add(new BinaryOperator("TherapistOid", TherapistOid));
                if (RoomOid > 0) criteria.Add(new BinaryOperator("RoomOid", RoomOid));

                string sSubject = drametro.helper.String.IfNull(Subject, true);
                // Subject is matched as a substring with % on both sides, so "x" matches any
                // subject containing x.
                if (!sSubject.Equals("")) criteria.Add(new FunctionOperator("Like", new OperandProperty("Subject"), new OperandValue("%" + sSubject + "%")));

                string sName = drametro.helper.String.IfNull(Name, true);
                // A name shorter than two characters still filters here if some other setting made
                // HasCriteria true.
                if (!sName.Equals(""))
                {
                    // Each space-separated word must appear in FirstName or LastName. For "ab cd"
                    // this adds two OR groups, and the final AND requires both, in either field.
                    string[] names = sName.Split(' ');
                    foreach (string name in names)
                    {
                        string namePart = name.Trim();
                        if (namePart.Length > 0)
                            criteria.Add(CriteriaOperator.Or(
                                      new FunctionOperator("Like",
                                                               new OperandProperty("FirstName"),
                                                               new OperandValue("%" + namePart + "%")),
                                      new FunctionOperator("Like",
                                                               new OperandProperty("LastName"),
                                                               new OperandValue("%" + namePart + "%"))
                                     ));
                    }
                }

                return CriteriaOperator.And(criteria);
            }
        }

        public override string ToString()
        {
            // The list starts with "Alle Termine", and later phrases are appended in a fixed
            // order: dates, name, subject, therapist, room.
            JoinList<string> li = new JoinList<string>() { "Alle Termine" };
            // Equal start and end dates collapse into one "am" phrase. Otherwise a start gives "ab
            // dem" and a differing end gives "bis zum".
            if (_DateStart.HasValue && _DateEnd.HasValue && _DateStart.Equals(_DateEnd))
                li.Add(string.Format("am {0}", _DateStart.Value.ToShortDateString()));
            else if (_DateStart.HasValue && !_DateStart.Equals(_DateEnd))
                li.Add(string.Format("ab dem {0}", _DateStart.Value.ToShortDateString()));
            if (_DateEnd.HasValue && !_DateEnd.Equals(_DateStart))
                li.Add(string.Format("bis zum {0}", _DateEnd.Value.ToShortDateString()));

            string sName = drametro.helper.String.IfNull(Name, true);
            if (!sName.Equals("")) li.Add(string.Format("mit '{0}' im Namen", sName));
            string sSubject = drametro.helper.String.IfNull(Subject, true);
            if (!sSubject.Equals(""))
            {
                if (li.Count > 0)
                    li.Add("und");
                li.Add(string.Format("mit '{0}' im Betreff", sSubject));
            }

            if (TherapistOid > 0)
                li.Add(string.Format("bei {0}", LCDBMinister.LCResources.GetLCTherapistResource(TherapistOid).Name));

            if (RoomOid > 0)
                li.Add(string.Format("im Raum {0}", LCDBMinister.LCResources.GetLCRoomResource(RoomOid).Name));

            // Joins with spaces, then collapses repeated spaces left by the helper-normalised
            // parts.
            return drametro.helper.String.TrimToSingleSpace(li.Join(" "));
        }
    }
}
