/*
 * Lists the bookmark query masks, each serialized through EnumMember as a dsbks:BksMask value;
 * Common is the default in the bookmark client's signatures.
 */
using System.Runtime.Serialization;

namespace GalteTix.Models.HTTP.Bookmark
{
    public enum BookmarkQueryMask
    {
        [EnumMember(Value = "dsbks:BksMask.Common")]
        Common,
        [EnumMember(Value = "dsbks:BksMask.Details")]
        Details,
        [EnumMember(Value = "dsbks:BksMask.Items")]
        Items,
        [EnumMember(Value = "dsbks:BksMask.Bookmarks")]
        Bookmarks,
        [EnumMember(Value = "dsbks:BksMask.Parent")]
        Parent,
        [EnumMember(Value = "dsbks:BksMask.Linkable")]
        Linkable
    }
}
