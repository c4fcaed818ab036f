// Stand-in for DevExpress (not served by any registry): the resources a report is about to print, for a handler to
// take some out.
using System;

namespace DevExpress.XtraScheduler.Reporting
{
    public delegate void ResourcesValidationEventHandler(object sender, ResourcesValidationEventArgs e);

    public class ResourcesValidationEventArgs : EventArgs
    {
        public ResourcesValidationEventArgs(ResourceBaseCollection resources)
        {
            Resources = resources;
        }

        public ResourceBaseCollection Resources { get; }
    }
}
