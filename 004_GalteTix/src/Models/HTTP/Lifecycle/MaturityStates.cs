/*
 * Lists the maturity states that the lifecycle client's change and promote calls accept for an
 * object.
 */
namespace GalteTix.Models.HTTP.Lifecycle
{
    public enum MaturityStates
    {
        OBSOLETE,
        RELEASED,
        IN_WORK,
        FROZEN,
        PRIVATE,
    }
}
