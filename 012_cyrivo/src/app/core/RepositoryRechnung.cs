/*
 * Repository bound to a single EARechnung, handed to the CYRIVORepository base.
 */
using cyrivo.xpo;

namespace cyrivo.app.core
{
    public class RepositoryRechnung : CYRIVORepository
    {
        internal RepositoryRechnung(EARechnung rechnung) : base(rechnung)
        {
        }
    }

}
