/*
 * Defines two string-array resources that differ only in the config setting key each supplies to
 * the ROBResourceStringArray base.
 */
namespace drametro.scheduler {

	public class ROBVisibleTherapistGuids : ROBResourceStringArray {
		protected override string ConfigSetting => "visible_therapist_guids";
	}

	public class ROBVisibleRoomGuids : ROBResourceStringArray {
		protected override string ConfigSetting => "visible_room_guids";
	}
}
