/*
 * Wraps an exception raised for extern list data; both constructors are internal, so only this
 * assembly creates it.
 */
using System;
using cyrivo.fso;

namespace cyrivo.app.list {

    public class ExternListDataException : CYRIVOException {

        internal ExternListDataException( Exception ex ) : base( ex ) { }
        internal ExternListDataException( string message, Exception ex ) : base( message, ex ) { }
    }
}
