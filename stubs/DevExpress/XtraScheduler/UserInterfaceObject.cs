// Stand-in for DevExpress (not served by any registry): an object of the storage shown to the user (a status, a label): its id and names.
namespace DevExpress.XtraScheduler
{
    public abstract class UserInterfaceObject
    {
        protected UserInterfaceObject(object id, string displayName, string menuCaption)
        {
            Id = id;
            DisplayName = displayName;
            MenuCaption = menuCaption;
        }

        public object Id { get; }
        public string DisplayName { get; set; }
        public string MenuCaption { get; set; }
    }
}
