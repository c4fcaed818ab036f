/*
 * Handles tags owned by a creating therapist, which are private by default. Tags are linked to
 * appointments through the appointment_tag table, which pairs an appointment Guid with a tag ID.
 */
using System;
using System.Collections.Generic;

namespace drametro.scheduler
{
	public class Tag : DbTag
	{
		public Tag()
		{
			Color = 0;
			IsPrivate = true;
		}

		public Tag(Guid creatorTherapistGuid, string text, string displayName) : this()
		{
			CreatorTherapistGuid = creatorTherapistGuid;
			Text = text;
			DisplayName = displayName;
		}

		public Tag(Therapist creatorTherapist, string text, string displayName) : this(creatorTherapist.Guid.Value, text, displayName)
		{
		}

		public static List<Tag> SelectByAppointmentGuid(Guid appointmentGuid)
		{
			return Select<Tag>("t.id IN (SELECT tag_id FROM appointment_tag WHERE appointment_guid = ?)",
				appointmentGuid);
		}

		public static List<Tag> SelectByCreatorTherapistGuid(Guid creatorTherapistGuid)
		{
			return Select<Tag>($"t.{CreatorTherapistGuidField} = ?", creatorTherapistGuid);
		}

		public void AddToAppointment(Guid appointmentGuid)
		{
			// Saving first gives a new tag its ID before the link row that needs it is inserted.
			Save();
			Database.ExecuteNonQuery("INSERT INTO appointment_tag (appointment_guid, tag_id) VALUES (?, ?);",
				appointmentGuid, ID);
		}

		public void RemoveFromAppointment(Guid appointmentGuid)
		{
			// An unsaved tag cannot have link rows, so there is nothing to delete.
			if (!IsNewObject)
			{
				Database.ExecuteNonQuery("DELETE FROM appointment_tag WHERE appointment_guid = ? AND tag_id = ?;",
					appointmentGuid, ID);
			}
		}
	}
}
