/*
 * Tells an interaction over HTTP from one over IEF, with UNKNOWN as the zero value.
 */
namespace GalteTix.Models
{
    public enum InteractionType
    {
        UNKNOWN,
        HTTP,
        IEF
    }
}
