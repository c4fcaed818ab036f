/*
 * Names what a form shows by an XO type name plus a CtorXPO, and gives value equality over that
 * pair; the caption travels along but stays out of equality.
 */
using System;

namespace cyrivo.winform
{
    public class WinFormBookArgs
    {
        public readonly string XOTypeName;
        public readonly xpo.CtorXPO CtorXPO;

        string _Caption;

        public WinFormBookArgs(string xoTypeName, xpo.CtorXPO ctorXPO)
        {
            this.XOTypeName = xoTypeName;
            this.CtorXPO = ctorXPO;
        }

        /// <summary>
        /// Derives the EO type name from the XO type name through ExtensionBase.EOTypeName; the
        /// next overload takes it explicitly.
        /// </summary>
        public WinFormBookArgs(string xoTypeName, int extensionOid, DevExpress.Xpo.Session session) :
            this(xoTypeName, new xpo.CtorXPO(xo.ExtensionBase.EOTypeName(xoTypeName), extensionOid, session))
        {
        }
        public WinFormBookArgs(string xoTypeName, string eoTypeName, int extensionOid, DevExpress.Xpo.Session session) :
            this(xoTypeName, new xpo.CtorXPO(eoTypeName, extensionOid, session))
        {
        }

        /// <summary>
        /// Two args that differ only in caption are still equal and hash alike.
        /// </summary>
        public string Caption 
        { 
            get 
            {
                return _Caption; 
            } 
            set 
            {
                _Caption = value;
            } 
        }

        
        public override string ToString()
        {
            return $"{XOTypeName}: {helper.String.IfNull(CtorXPO)}";
        }

        public override bool Equals(object obj)
        {
            // Null or non-WinFormBookArgs objects become null through as, so they compare unequal.
            return Equals(obj as WinFormBookArgs);
        }

        public bool Equals(WinFormBookArgs obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj.XOTypeName != this.XOTypeName)
            {
                return false;
            }

            // object.Equals counts two null CtorXPO values as equal.
            return object.Equals(obj.CtorXPO, this.CtorXPO);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                // unchecked lets overflow wrap; a null CtorXPO adds nothing, matching the null
                // case in Equals.
                hash = hash * 29 + this.XOTypeName.GetHashCode();
                if (this.CtorXPO != null)
                {
                    hash = hash * 29 + this.CtorXPO.GetHashCode();
                }

                return hash;
            }
        }
    }
}
