/*
 * Registers the appointment types and statuses with the DevExpress label and status storages,
 * giving each a caption, a menu caption with an & access key and a color or brush. The enum values
 * serve as IDs, so the stored LabelKey and StatusKey values cast back to AppointmentType and
 * AppointmentStatus, as the report drawer does.
 */
using DevExpress.XtraScheduler;
using System.Collections.Generic;
using System.Drawing;

namespace drametro.scheduler
{
    // Appointment-Types as color-labels
    public class CollAppointmentType : List<IAppointmentLabel>
    {
        public CollAppointmentType(IAppointmentLabelStorage aptLC)
        {
            var workLabel = aptLC.CreateNewLabel((int)AppointmentType.Work, "Patient", "&Patient");
            workLabel.SetColor(AppointmentLabelColor(AppointmentType.Work));
            Add(workLabel);

            var noteLabel = aptLC.CreateNewLabel((int)AppointmentType.Note, "Notiz", "&Notiz");
            noteLabel.SetColor(AppointmentLabelColor(AppointmentType.Note));
            Add(noteLabel);
            
            var breakLabel = aptLC.CreateNewLabel((int)AppointmentType.Blocker, "Termin-Sperre", "&Termin-Sperre");
            breakLabel.SetColor(AppointmentLabelColor(AppointmentType.Blocker));
            Add(breakLabel);
        }

        public static Color AppointmentLabelColor(AppointmentType type)
        {
            return Color.FromArgb(AppointmentLabelColorArgb(type));
        }

        /// <summary>
        /// The colors are ARGB with full alpha; unchecked allows values above int.MaxValue to be
        /// cast to int.
        /// </summary>
        public static int AppointmentLabelColorArgb(AppointmentType type)
        {
            switch (type)
            {
                case AppointmentType.Work: return unchecked((int)0xFFFFFF80);
                case AppointmentType.Note: return unchecked((int)0xFFC0FFC0);
                case AppointmentType.Blocker: return unchecked((int)0xFFE92946);
            }
            // Any other type gets alpha 0, which makes the color fully transparent.
            return 0x00FFFFFF;
        }
    }
    
    // Appointment-States
    public sealed class CollStatusType : List<IAppointmentStatus>
    {
        public CollStatusType(IAppointmentStatusStorage aptSC)
        {
            var normalStatus = aptSC.CreateNewStatus((int)AppointmentStatus.Normal, "Normal", "&Normal");
            // The status brush also fills the status bar that the report drawer paints.
            normalStatus.SetBrush(Brushes.White);
            Add(normalStatus);

            var cancelledStatus = aptSC.CreateNewStatus((int)AppointmentStatus.Cancelled, "Abgesagt", "&Abgesagt");
            cancelledStatus.SetBrush(Brushes.Red);
            Add(cancelledStatus);

            var unauthorizedAbsentStatus = aptSC.CreateNewStatus((int)AppointmentStatus.UnauthorizedAbsent, "Unentschuldigt", "&Unentschuldigt");
            unauthorizedAbsentStatus.SetBrush(Brushes.Firebrick);
            Add(unauthorizedAbsentStatus);
        }
    }
}
