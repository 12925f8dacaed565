/*
 * Maps the user and platform data reply into a tree: the top-level user record holds a list of
 * Platform entries, and each Platform carries its Config flags, a list of Service endpoints, a
 * Legal record and a list of Role entries. The same Platform type is also the element of
 * GetPlatformServiceUrlsReponse, so a change here affects both replies. Every property is skipped
 * on serialization when it holds its default value: null for the nullable and reference types,
 * false for Service.Public.
 */
using GalteTix.Converters;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Compass
{
    public class GetUserPlatformDataResponse
    {
        /// <summary>
        /// Nullable so an absent flag stays null rather than reading as false.
        /// </summary>
        [JsonPropertyName("admin")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Admin { get; set; }

        [JsonPropertyName("email")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Email { get; set; }

        /// <summary>
        /// Error sits beside the user fields, so one type models both a success and an error reply;
        /// nothing here checks which one arrived.
        /// </summary>
        [JsonPropertyName("error")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Error { get; set; }

        [JsonPropertyName("firstname")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Firstname { get; set; }

        [JsonPropertyName("id")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Id { get; set; }

        [JsonPropertyName("lastname")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Lastname { get; set; }

        [JsonPropertyName("platforms")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Platform> Platforms { get; set; }

        [JsonPropertyName("showCoachmark")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? ShowCoachmark { get; set; }
    }

    /// <summary>
    /// Holds the cookies, dp and tos flags of one platform; CookiesDate stays a raw string and is
    /// not parsed as a date.
    /// </summary>
    public class Legal
    {
        [JsonPropertyName("cookies")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Cookies { get; set; }

        [JsonPropertyName("cookiesDate")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string CookiesDate { get; set; }

        [JsonPropertyName("dp")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Dp { get; set; }

        [JsonPropertyName("tos")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Tos { get; set; }
    }

    /// <summary>
    /// One platform entry, reached from both top-level replies through their Platforms lists.
    /// </summary>
    public class Platform
    {
        [JsonPropertyName("id")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Id { get; set; }

        [JsonPropertyName("name")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Name { get; set; }

        [JsonPropertyName("config")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Config Config { get; set; }

        [JsonPropertyName("services")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Service> Services { get; set; }

        /// <summary>
        /// Casual is a nullable long here, while Role.Casual is a string read through a converter,
        /// so the same key has two shapes in this file.
        /// </summary>
        [JsonPropertyName("casual")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? Casual { get; set; }

        [JsonPropertyName("public")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Public { get; set; }

        [JsonPropertyName("active")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? Active { get; set; }

        [JsonPropertyName("role")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Role { get; set; }

        [JsonPropertyName("agreement")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Agreement { get; set; }

        [JsonPropertyName("legal")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Legal Legal { get; set; }

        /// <summary>
        /// This Roles list is separate from the single Role string above; both keys can appear in
        /// one platform entry.
        /// </summary>
        [JsonPropertyName("roles")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<Role> Roles { get; set; }
    }

    public class Role
    {
        /// <summary>
        /// Read and written through AutoNumberToStringConverter rather than the default string
        /// handling, so that converter decides its JSON form.
        /// </summary>
        [JsonConverter(typeof(AutoNumberToStringConverter))]
        [JsonPropertyName("casual")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Casual { get; set; }

        [JsonPropertyName("customerid")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Customerid { get; set; }

        [JsonPropertyName("id")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Id { get; set; }

        /// <summary>
        /// A nullable number, not a link to a Platform object despite sharing the name.
        /// </summary>
        [JsonPropertyName("platform")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? Platform { get; set; }
    }

    /// <summary>
    /// One service endpoint of a platform, with its tenant and URL kept as strings.
    /// </summary>
    public class Service
    {
        [JsonPropertyName("id")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Id { get; set; }

        [JsonPropertyName("tenant")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Tenant { get; set; }

        [JsonPropertyName("name")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Name { get; set; }

        [JsonPropertyName("url")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Url { get; set; }

        /// <summary>
        /// Public is a plain bool, so false is its default and is left out when written; a
        /// serialized Service with Public false looks the same as one where the flag was never set.
        /// </summary>
        [JsonPropertyName("public")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool Public { get; set; }
    }
}
