/*
 * Lists the formats a derived output can be created or updated in.
 */
namespace GalteTix.Models.HTTP.DerivedOutput
{
    public enum DerivedOutputFormat
    {
        STEP,
        THUMBNAIL
    }
}
