/*
 * Declares one check that reports whether animations can run.
 */
namespace TordeVo.Helpers
{
    public interface IAppAnimator
    {
        bool CanRunAnimations();
    }
}
