/*
 * Message listing the LCAppointment entries to delete. The list starts empty rather than null, so
 * a sender can add to it directly.
 */
using System.Collections.Generic;
using drametro.helper;

namespace drametro.scheduler.desktop
{
    internal class MsgDeleteAppointment : MsgBase
    {
        public IList<LCAppointment> TermineToDelete = new List<LCAppointment>();
        public MsgDeleteAppointment(object sender)
          : base(sender)
        { }
    }
}
