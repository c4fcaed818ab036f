/*
 * A ROBUserCYRIVOObject bound to the config setting "DefaultDokuAssessm", optionally for a given
 * user ID.
 */
using cyrivo.security;

namespace cyrivo.app.core
{
    public sealed class ROBDefaultDokuAssessm : ROBUserCYRIVOObject
    {
        public ROBDefaultDokuAssessm() {}
        public ROBDefaultDokuAssessm(int userID) : base(userID) {}

        protected override string ConfigSetting => "DefaultDokuAssessm";
    }

}
