/*
 * A process-wide broadcast point: a caller hands an IAnnounce to DistributeAnnounce, which wraps
 * it in an AnnounceEventArgs and invokes every handler subscribed through the static Announce
 * event, synchronously and on the caller's thread.
 */
using System;

namespace cyrivo.app.core
{
    public static class Announcer
    {
        private static AnnounceEventHandler _AnnounceEventHandler;
		
        public static void DistributeAnnounce(IAnnounce announce)
        {
            pRaiseAnnounceEvent(announce);
        }
        public static event AnnounceEventHandler Announce
        {
            add
            {
                _AnnounceEventHandler += value;
            }
            remove
            {
                _AnnounceEventHandler -= value;
            }
        }
        private static void pRaiseAnnounceEvent(IAnnounce announce)
        {
            // With no subscribers the announce is dropped silently. Handlers receive only the
            // args, with no sender.
            if (_AnnounceEventHandler != null)
            {
                _AnnounceEventHandler(new AnnounceEventArgs(announce));
            }           
        }
    }
	
    /// <summary>
    /// The constructor is internal, so only code in this assembly can create these args.
    /// </summary>
    public sealed class AnnounceEventArgs : System.EventArgs
    {
        internal AnnounceEventArgs(IAnnounce announce)
        {
            this.Announce = announce;
        }
        public readonly IAnnounce Announce;
    }

}
