using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Füllt die Auswahllisten der Therapeuten und Räume: jeder Eintrag trägt seine LCResource als Value. Eine
    /// Gruppenüberschrift ist ein Eintrag ohne LCResource (Value ist der Text), den die Aufrufer überspringen.
    /// Deaktivierte Ressourcen werden nicht angeboten.
    /// </summary>
    internal static class ResourceComboBoxInitializer
    {
        /// <summary>
        /// Die Therapeuten, die dem Benutzer die Berechtigung gewähren (die eigene Ressource immer).
        /// </summary>
        public static void LoadTherapistResources(RepositoryItemImageComboBox properties, string groupCaption = null, PermissionType permissionType = PermissionType.ReadOnly)
        {
            pAddCaption(properties, groupCaption);
            foreach (LCResource resource in LCDBMinister.LCResources.LCTherapistResources)
            {
                if (resource.Aktiv && LCSession.CurrentSession.CalendarUser.IsPermissionTypeGranted(resource.Guid, permissionType))
                    pAddResource(properties, resource);
            }
        }

        public static void LoadRoomResources(RepositoryItemImageComboBox properties, string groupCaption = null)
        {
            pAddCaption(properties, groupCaption);
            foreach (LCResource resource in LCDBMinister.LCResources.LCRoomResources)
            {
                if (resource.Aktiv)
                    pAddResource(properties, resource);
            }
        }

        public static void LoadAllResources(RepositoryItemImageComboBox properties)
        {
            LoadTherapistResources(properties);
            LoadRoomResources(properties);
        }

        /// <summary>
        /// Die Ressource des angemeldeten Therapeuten; eine Sekretärin hat keine, die Liste bleibt dann leer.
        /// </summary>
        public static void LoadCurrentTherapistResources(RepositoryItemImageComboBox properties, string groupCaption)
        {
            LCTherapist therapist = LCSession.CurrentSession.CalendarUser.Therapist;
            if (therapist == null) return;
            pAddCaption(properties, groupCaption);
            pAddResource(properties, LCDBMinister.LCResources.GetLCTherapistResource(therapist.Oid));
        }

        private static void pAddCaption(RepositoryItemImageComboBox properties, string groupCaption)
        {
            if (groupCaption != null)
                properties.Items.Add(new ImageComboBoxItem(groupCaption, groupCaption, -1));
        }

        private static void pAddResource(RepositoryItemImageComboBox properties, LCResource resource)
        {
            if (resource != null)
                properties.Items.Add(new ImageComboBoxItem(resource.Name, resource, -1));
        }
    }
}
