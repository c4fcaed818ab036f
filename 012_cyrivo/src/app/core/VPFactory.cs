/*
 * Picks the IVPFaktura for a contract: null when SVTA equals SVT.VGKK, otherwise DefaultVPFaktura.
 */
using System;

namespace cyrivo.app.core
{
    public static class VPFactory
    {
        public static IVPFaktura GetVPFaktura(VPContract contract)
        {
            if (contract.SVTA.Equals(SVT.VGKK))
            {
                return null;
            }
            else
            {
                return new DefaultVPFaktura(contract);
            }
        }
    }
}
