// Stand-in for the task-team library T2T (not in the tree, not served by any registry): its shared user.
using System;

namespace thp.t2t.xpo
{
    /// <summary>
    /// The shared user of the task team: a task handed to it (Zustaendig) is everybody's.
    /// </summary>
    public static class CommonUserT2T
    {
        public static readonly Guid CommonUserT2TGuid = new Guid("7a2e0c51-3f6b-4d0e-9c1a-2b7d5e8f4a10");
    }
}
