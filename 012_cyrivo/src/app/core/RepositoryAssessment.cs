/*
 * A CYRIVORepository subclass with no members of its own, created once per Assessment by
 * GetRepository.
 */
using DevExpress.Xpo;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    public class RepositoryAssessment : CYRIVORepository
    {
        internal RepositoryAssessment(Assessment assessment) : base(assessment){}
    }
}
