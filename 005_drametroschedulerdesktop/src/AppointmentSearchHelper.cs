/*
 * Routes a patient search to the appointment list module by sending MsgDirector messages.
 * SearchPatient accepts search text, a scheduler appointment instance, an LCAppointment or an
 * LCPatient. For each case it recognises, it first activates the AppointmentList module and then
 * sends the search message. Any other input sends nothing.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraScheduler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using drametro.helper;
using drametro.ctrl;
using DevExpress.XtraScheduler.Internal.Implementations;


namespace drametro.scheduler.desktop
{
    internal static class AppointmentSearchHelper
    {
        public static void SearchPatient(object search)
        {
            // A null argument throws before any message is sent.
            if (search == null) throw new System.ArgumentNullException();
            if (search is string)
            {
                MsgDirector.Msg.Distribute(new MsgActivateThisModule(typeof(AppointmentList)));
                MsgDirector.Msg.Distribute(new MsgSearchPatientInAppointmentList(search as string));
            }
            else
            {
                LCAppointment lcAppmt = null;
                AppointmentInstance appmt = search as AppointmentInstance;
                // Reading the source object goes through SchedulerMinister.TK.Storage, which
                // creates and sets up the shared storage on first access.
                if (appmt != null) lcAppmt = appmt.GetSourceObject(SchedulerMinister.TK.Storage) as LCAppointment;
                if (lcAppmt == null) lcAppmt = search as LCAppointment;
                if (lcAppmt != null)
                {
                    // Notes, blockers and any other non-patient appointments send no message.
                    if(lcAppmt.AppointmentType == AppointmentType.Patient)
                    {
                        MsgDirector.Msg.Distribute(new MsgActivateThisModule(typeof(AppointmentList)));
                        MsgDirector.Msg.Distribute(new MsgSearchPatientInAppointmentList(lcAppmt));
                    }
                }
                else
                {
                    LCPatient patient = search as LCPatient;
                    if (patient != null)
                    {
                        MsgDirector.Msg.Distribute(new MsgActivateThisModule(typeof(AppointmentList)));
                        MsgDirector.Msg.Distribute(new MsgSearchPatientInAppointmentList(patient));
                    }
                }
            }
        }
    }
}
