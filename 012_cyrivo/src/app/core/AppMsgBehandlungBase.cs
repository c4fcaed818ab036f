/*
 * Defines the messages exchanged about the treatments of one Serie. Each message carries its Serie
 * and reports the Serie's Oid as Signation, the same key under which BehandlungProvider registers
 * its subscriptions. Request messages take their inputs in the constructor and have public out
 * fields that the handler fills in. The sender reads the answer from the same object after
 * distribution.
 */
using System;

namespace cyrivo.app.core
{
    public abstract class AppMsgBehandlungBase : AppMsgBase
    {
        // DATAFIELDS
        //
        public readonly Serie Serie;

        // CTORS
        //
        public AppMsgBehandlungBase(Serie serie)
        {
            Serie = serie;
        }

        // PROPERTIES
        //
        public override object Signation
        {
            // Serie must not be null; with a null Serie, reading Signation throws a
            // NullReferenceException.
            get { return Serie.Oid; }
        }
    }

    /// <summary>
    /// Names the treatment by Oid and says which kind of change happened: added, deleted or date
    /// changed.
    /// </summary>
    public class AppMsgBehandlungChanged : AppMsgBehandlungBase
    {
        // DATAFIELDS
        //
        public readonly Int32 BehandlungOid;
        public readonly BehandlungChanged BehandlungChangedType;

        // CTORS
        //
        public AppMsgBehandlungChanged(Serie serie, int behandlungOid, BehandlungChanged behandlungChangedType)
            : base(serie)
        {
            BehandlungOid = behandlungOid;
            BehandlungChangedType = behandlungChangedType;
        }
    }

    /// <summary>
    /// Asks the provider to create a treatment on the given day. The handler stores the created
    /// object in NewBehandlung.
    /// </summary>
    public class AppMsgBehandlungAddNew : AppMsgBehandlungBase
    {
        // DATAFIELDS
        //
        public readonly DateTime BehandlungTag;

        // Out Params
        //
        public Behandlung NewBehandlung;

        // CTORS
        //
        public AppMsgBehandlungAddNew(Serie serie, DateTime behandlungTag)
            : base(serie)
        {
            BehandlungTag = behandlungTag;
        }
    }

    /// <summary>
    /// Carries the Oid of the treatment to delete. DeletionSuccessful reports whether that
    /// treatment ended up deleted.
    /// </summary>
    public class AppMsgBehandlungDelete : AppMsgBehandlungBase
    {
        // DATAFIELDS
        //
        public Int32 BehandlungToDelete;

        // Out Params
        //
        public Boolean DeletionSuccessful;

        // CTORS
        //
        public AppMsgBehandlungDelete(Serie serie, int behandlungToDelete)
            : base(serie)
        {
            BehandlungToDelete = behandlungToDelete;
        }
    }

    /// <summary>
    /// A query only. DeletionAllowed stays false when the Oid is unknown or the treatment is not
    /// deletable.
    /// </summary>
    public class AppMsgBehandlungCanDelete : AppMsgBehandlungBase
    {
        // DATAFIELDS
        //
        public readonly Int32 BehandlungToDelete;

        // Out Params
        //
        public Boolean DeletionAllowed;

        // CTORS
        //
        public AppMsgBehandlungCanDelete(Serie serie, int behandlungToDelete)
            : base(serie)
        {
            BehandlungToDelete = behandlungToDelete;
        }
    }

    /// <summary>
    /// AddingAllowed is false when a treatment already exists at exactly that DateTime.
    /// </summary>
    public class AppMsgBehandlungCanAdd : AppMsgBehandlungBase
    {
        // DATAFIELDS
        //
        public readonly DateTime BehandlungTagToAdd;

        // Out Params
        //
        public Boolean AddingAllowed;

        // CTORS
        //
        public AppMsgBehandlungCanAdd(Serie serie, DateTime behandlungTagToAdd)
            : base(serie)
        {
            BehandlungTagToAdd = behandlungTagToAdd;
        }
    }

    /// <summary>
    /// The handler fills CollBehDokuInfo with the provider's cached documentation collection, which
    /// may have been rebuilt first.
    /// </summary>
    public class AppMsgBehandlungGetBehDokuInfo : AppMsgBehandlungBase
    {
        // OUT PARAMs
        public XPCollBehInfo CollBehDokuInfo;

        // CTORS
        public AppMsgBehandlungGetBehDokuInfo(Serie serie)
            : base(serie)
        { }
    }

    /// <summary>
    /// Carries the Oid of the treatment to select within the Serie.
    /// </summary>
    public class AppMsgBehandlungSelect : AppMsgBehandlungBase
    {
        // DATAFIELDS
        //
        public readonly Int32 BehandlungOid;

        // CTORS
        //
        public AppMsgBehandlungSelect(Serie serie, Int32 behandlungOid)
            : base(serie)
        {
            BehandlungOid = behandlungOid;
        }
    }
}
