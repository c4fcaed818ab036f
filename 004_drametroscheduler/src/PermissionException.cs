/*
 * Signals that the current user lacks a read or write permission on a persisted object and turns
 * this into a German user message. Message tests the object's runtime type in order (appointment,
 * patient, therapist) and then the permission type. It falls back to a generic text for any other
 * object, for a null object, or for another permission value.
 */
using System;
using static drametro.scheduler.PersistencyBase;

namespace drametro.scheduler
{
    public class PermissionException : Exception
    {
        /// <summary>
        /// The object whose access was refused; only its runtime type affects the wording.
        /// </summary>
        public PersistencyBase SourceObject { get; private set; }
        public PermissionType MissingPermissionType { get; private set; }

        public PermissionException(PersistencyBase sourceObject, PermissionType missingPermissionType)
        {
            SourceObject = sourceObject;
            MissingPermissionType = missingPermissionType;
        }

        public override string Message
        {
            get
            {
                // The checks run in this order, so an object that matches more than one type gets
                // the first matching text.
                if (SourceObject is Appointment)
                {
                    if (MissingPermissionType == PermissionType.ReadOnly)
                    {
                        return "Du hast nicht die erforderlichen Zugriffsrechte, um die Patientendaten dieses Termins zu sehen.";
                    }
                    else if (MissingPermissionType == PermissionType.ReadWrite)
                    {
                        return "Du hast nicht die erforderlichen Zugriffsrechte, um diesen Termin zu bearbeiten.";
                    }
                }
                else if (SourceObject is Patient)
                {
                    if (MissingPermissionType == PermissionType.ReadOnly)
                    {
                        return "Du hast nicht die erforderlichen Zugriffsrechte, um die Daten dieses Patienten zu sehen.";
                    }
                    else if (MissingPermissionType == PermissionType.ReadWrite)
                    {
                        return "Du hast nicht die erforderlichen Zugriffsrechte, um die Daten dieses Patienten zu bearbeiten.";
                    }
                }
                else if (SourceObject is Therapist)
                {
                    if (MissingPermissionType == PermissionType.ReadOnly)
                    {
                        return "Du hast nicht die erforderlichen Zugriffsrechte, um die Termine oder Patientendaten dieses Therapeuten zu sehen.";
                    }
                    else if (MissingPermissionType == PermissionType.ReadWrite)
                    {
                        return "Du hast nicht die erforderlichen Zugriffsrechte, um die Termine oder Patientendaten dieses Therapeuten zu bearbeiten.";
                    }
                }

                // Also reached when the type matched but the permission is neither ReadOnly nor
                // ReadWrite.
                return "Du hast nicht die erforderlichen Zugriffsrechte für diesen Vorgang.";
            }

        }
    }
}
