/*
 * Checks the helper library against fixed expectations: calendar weeks, Easter and the holiday
 * list, month and quarter periods, the German name and password messages, decimal text with a
 * comma, epsilon comparisons, the message bus and typed settings kept as text. Most tests call
 * static helpers and compare the results. The bus test works on the shared MsgDirector.Msg. The
 * option-bag test writes through one repository and reads through a second one built only from the
 * first owner's text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using drametro.helper;
using drametro.helper.rob;
using Xunit;
using HString = drametro.helper.String;

// The helper library's two halves load the same types: one test after another (Mono once crashed loading them in parallel).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Helper.Tests
{
    public class DrametroHelperTests
    {
        [Fact]
        public void CalendarMaths()
        {
            // A year's first days can belong to the previous year's last week, and a late-December
            // Monday can already start week 1 of the next year; StartDate to EndDate then spans
            // Monday to Sunday, and NextWeek goes on from there.
            CalendarWeek cw = DateTimeHelper.CalendarWeekEU(new DateTime(2021, 1, 1));
            Assert.Equal((53, 2020), (cw.Week, cw.Year));
            cw = DateTimeHelper.CalendarWeekEU(new DateTime(2024, 12, 30));
            Assert.Equal((1, 2025, new DateTime(2024, 12, 30), new DateTime(2025, 1, 5)), (cw.Week, cw.Year, cw.StartDate, cw.EndDate));
            Assert.Equal((2, new DateTime(2025, 1, 6)), (cw.NextWeek.Week, cw.NextWeek.StartDate));
            Assert.Equal(new DateTime(2024, 3, 31), DateTimeHelper.GetCatholicEasterDate(2024));

            SpecialDaysOfYear days = DateTimeHelper.GetSpecialDaysOfYear(2024);
            // Only entries flagged IsHoliday are compared, sorted and written as day.month, so
            // named days that are not holidays drop out; fifteen dates are expected.
            Assert.Equal(new[] { "01.01", "06.01", "31.03", "01.04", "01.05", "09.05", "19.05", "20.05", "30.05", "15.08", "26.10", "01.11", "08.12", "25.12", "26.12" },
                days.Values.Where(d => d.IsHoliday).OrderBy(d => d.Date).Select(d => d.Date.ToString("dd.MM")));
            Assert.False(days.IsHoliday(new DateTime(2024, 3, 29)));             // Karfreitag
            // A time of day inside the holiday still finds it, so only the date part counts.
            Assert.Equal("Nationalfeiertag", days.GetSpecialDay(new DateTime(2024, 10, 26, 15, 30, 0)).Name);
            // Pfingstsonntag and Muttertag share 11 May 2008: the holiday is reported
            Assert.Equal("Pfingstsonntag", DateTimeHelper.GetSpecialDaysOfYear(2008).GetSpecialDay(new DateTime(2008, 5, 11)).Name);

            // NextWorkDay drops the time of day and skips every following holiday: from the first
            // Christmas holiday it passes the second, and from the Saturday before Easter it
            // passes Sunday and Easter Monday. A day that is already a work day comes back
            // unchanged.
            Assert.Equal(new DateTime(2024, 12, 27), DateTimeHelper.NextWorkDay(new DateTime(2024, 12, 25, 9, 0, 0)));
            Assert.Equal(new DateTime(2024, 4, 2), DateTimeHelper.NextWorkDay(new DateTime(2024, 3, 30)));
            Assert.Equal(new DateTime(2024, 12, 24), DateTimeHelper.NextWorkDay(new DateTime(2024, 12, 24)));
        }

        [Fact]
        public void MonthAndQuarterPeriods()
        {
            MonthInfo feb = new MonthInfo(2, 2024);
            Assert.Equal((new DateTime(2024, 2, 1), new DateTime(2024, 2, 29)), (feb.StartDate, feb.EndDate));
            // NextMonth rolls December into January of the next year; ToString writes MM.yyyy.
            Assert.Equal("01.2025", new MonthInfo(12, 2024).NextMonth.ToString());
            // A newly built QuarterInfo is compared, so the assert passes only if equality goes by
            // quarter and year.
            Assert.Equal(new QuarterInfo(1, 2024), feb.Quarter);

            QuarterInfo q = new QuarterInfo(new DateTime(2024, 8, 15));
            Assert.Equal((3, new DateTime(2024, 7, 1), new DateTime(2024, 9, 30)), (q.Quarter, q.StartDate, q.EndDate));
            // PreviousQuarter wraps from quarter 1 to quarter 4 of the year before.
            Assert.Equal(new QuarterInfo(4, 2023), new QuarterInfo(1, 2024).PreviousQuarter);
        }

        [Fact]
        public void UserNamePasswordAndNumberRules()
        {
            // Every failed rule's message is returned in a fixed order, not only the first; the
            // second argument is the minimum length, so a two-digit name breaks both the
            // digits-only and the length rule.
            Assert.Equal(new[] { "Der Name darf keine Leerzeichen enthalten.", "Der Name darf nur Zeichen und Zahlen enthalten." },
                HString.CheckValidUserName("hans m", 3));
            Assert.Equal(new[] { "Der Name darf nicht allein aus Ziffern bestehen.", "Der Name muss aus mindestens 3 Zeichen bestehen." },
                HString.CheckValidUserName("12", 3));
            Assert.True("hans_m".IsValidUserName(3));
            // Six equal letters meet the minimum of 6, so no length message appears, but they fail
            // the digit rule and the variety rule.
            Assert.Equal(new[] { "Das Passwort muss zumindest 1 Ziffer enthalten.", "Das Passwort muss aus unterschiedlichen Zeichen und Ziffern bestehen." },
                HString.CheckValidUserPwd("aaaaaa", 6));
            Assert.True("geheim7".IsValidUserPwd(6));

            // Two decimals by default, comma, no grouping; midpoints round away from zero:
            // 1234.565 gives 1234,57 and -0.05 at one decimal gives -0,1, where rounding to even
            // would give 1234,56 and -0,0.
            Assert.Equal("1234,57", Numeric.FormatDecimalAT(1234.565m));
            Assert.Equal("-0,1", (-0.05m).FormatDecimalAT(1));
        }

        [Fact]
        public void IsLessAndIsGreaterCompareTheRightWay()
        {
            Assert.True(Numeric.IsLess(1.0, 2.0));
            // The gap is 0.0000005, so the default double epsilon is expected to be at least that
            // large.
            Assert.False(Numeric.IsLess(2.0, 2.0000005));                        // equal within epsilon
            Assert.True(Numeric.IsGreater(2.0, 1.0));
            Assert.False(Numeric.IsGreater(1f, 2f, Numeric.FloatEpsilonDefault));
            // The cyrivo.helper namespace is not imported, so its Numeric is written out in full;
            // one call passes a nullable float.
            Assert.True(cyrivo.helper.Numeric.IsLess(1f, 2f));
            Assert.False(cyrivo.helper.Numeric.IsGreater(1f, (float?)2f));
            Assert.False(cyrivo.helper.Numeric.IsGreater(1.0, 2.0));
        }

        /// <summary>
        /// Falls back to MsgBase's own Signation when given null; the bus test expects that
        /// fallback to read anonym.
        /// </summary>
        private sealed class MsgPing : MsgBase
        {
            private readonly object _Signation;
            public MsgPing(object signation) { _Signation = signation; }
            public override object Signation => _Signation ?? base.Signation;
        }

        private sealed class MsgPong : MsgBase { }

        /// <summary>
        /// Subscribes to MsgPing only, filtered by its owner object, and records the Signation of
        /// each message handed to it.
        /// </summary>
        private sealed class Listener : IMsgListener
        {
            private readonly object _Owner;
            public readonly List<object> Received = new List<object>();
            public Listener(object owner) { _Owner = owner; }
            public Abonnements MsgSubscription
            {
                get
                {
                    Abonnements abos = new Abonnements();
                    abos.AddAbonnement(new Abonnement(_Owner, typeof(MsgPing), new MsgForYou<MsgPing>(m => Received.Add(m.Signation))));
                    return abos;
                }
            }
        }

        [Fact]
        public void MessageBusDeliversByTypeAndSignation()
        {
            // Expected: the listener owned by A gets only the ping signed A, the null-owner
            // listener only the unsigned ping, the pong reaches neither, and the last ping, sent
            // after the A listener left, reaches nobody.
            Listener forA = new Listener("A"), forAnyone = new Listener(null);
            MsgDirector.Msg.Subscribe(forA);
            MsgDirector.Msg.Subscribe(forAnyone);
            MsgDirector.Msg.Distribute(new MsgPing("A"));
            MsgDirector.Msg.Distribute(new MsgPing(null));
            MsgDirector.Msg.Distribute(new MsgPong());
            MsgDirector.Msg.UnSubscribe(forA);
            MsgDirector.Msg.Distribute(new MsgPing("A"));
            // Both listeners leave the shared bus before the asserts, so a failing assert leaves
            // no subscriber behind.
            MsgDirector.Msg.UnSubscribe(forAnyone);

            Assert.Equal(new object[] { "A" }, forA.Received);
            Assert.Equal(new object[] { "anonym" }, forAnyone.Received);
        }

        private sealed class Owner : IRepositoryOptionProvider { public string RepositoryData { get; set; } }
        private sealed class ROBColor : ROBIntegerValue { protected override string ConfigSection => "global_option"; protected override string ConfigSetting => "color"; }
        /// <summary>
        /// With Empty set to 5, writing 5 removes the key instead of storing it, as the end of the
        /// round-trip test checks.
        /// </summary>
        private sealed class ROBLength : ROBIntegerValue { protected override string ConfigSetting => "week_length"; protected override string Empty => "5"; }
        private sealed class ROBFlag : ROBBooleanValue { protected override string ConfigSetting => "flag"; }
        private sealed class ROBStart : ROBDateTimeValue { protected override string ConfigSetting => "start"; }
        private sealed class ROBTexts : ROBStringArray { protected override string ConfigSetting => "texts"; }
        private sealed class ROBFees : ROBIntArray { protected override string ConfigSetting => "fees"; }

        /// <summary>
        /// Plugs a fresh bag of type T into the minister and returns what PlugIn gives back; the
        /// test expects the same bag for repeated calls with one type.
        /// </summary>
        private static T pPlugIn<T>(RepositoryOption repository) where T : RepositoryOptionBagBase, new()
        {
            return (T)repository.OptionBagMinister.PlugIn(new T());
        }

        [Fact]
        public void OptionBagRoundTripsThroughTheSettingsText()
        {
            Owner owner = new Owner();
            RepositoryOption repository = new RepositoryOption(owner);
            pPlugIn<ROBColor>(repository).SetValue(0xFF8000);
            pPlugIn<ROBLength>(repository).SetValue(6);
            pPlugIn<ROBFlag>(repository).SetValue(true);
            pPlugIn<ROBStart>(repository).SetValue(new DateTime(2024, 5, 3, 8, 15, 0));
            // A semicolon, quotes, angle brackets, a null and an empty string must all come back
            // in place, the null still distinct from the empty string.
            pPlugIn<ROBTexts>(repository).StringArray = new[] { "Mahnung; \"erste\" <Stufe>", null, "" };
            pPlugIn<ROBFees>(repository).IntArray = new[] { 0, 500, 1250 };
            Assert.Same(pPlugIn<ROBColor>(repository), pPlugIn<ROBColor>(repository));

            // The second repository gets only a copy of the owner's text, so every value read back
            // was stored in that text.
            RepositoryOption reread = new RepositoryOption(new Owner { RepositoryData = owner.RepositoryData });
            Assert.Equal(0xFF8000, pPlugIn<ROBColor>(reread).GetValue());
            Assert.Equal(6, pPlugIn<ROBLength>(reread).GetValue(5));
            Assert.True(pPlugIn<ROBFlag>(reread).GetValue());
            Assert.Equal(new DateTime(2024, 5, 3, 8, 15, 0), pPlugIn<ROBStart>(reread).GetValue());
            Assert.Equal(new[] { "Mahnung; \"erste\" <Stufe>", null, "" }, pPlugIn<ROBTexts>(reread).StringArray);
            Assert.Equal(new[] { 0, 500, 1250 }, pPlugIn<ROBFees>(reread).IntArray);

            // writing the Empty text or nothing removes the setting, reading gives the default again
            pPlugIn<ROBLength>(repository).SetValue(5);
            // A null array removes the setting; reading it afterwards gives an empty array, not
            // null.
            pPlugIn<ROBFees>(repository).IntArray = null;
            Assert.DoesNotContain("week_length", owner.RepositoryData);
            Assert.Empty(pPlugIn<ROBFees>(repository).IntArray);
            // An owner with no text yields the default passed to GetValue.
            Assert.Equal(7, pPlugIn<ROBColor>(new RepositoryOption(new Owner())).GetValue(7));
        }
    }
}
