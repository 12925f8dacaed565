/*
 * Maps the user profile fields returned by the passport service: identity, contact, company,
 * tenant and sign-in settings. Strings are dropped on write when null. The bool and long members
 * are value types, so WhenWritingDefault also drops them when they are false or zero. Only
 * EmailConfirmed has a custom converter, and every other flag is read with the default rules.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Passport
{
    public class Fields
    {
        [JsonPropertyName("ssoId")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string SsoId { get; set; }

        [JsonPropertyName("lastName")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string LastName { get; set; }

        [JsonPropertyName("country")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Country { get; set; }

        /// <summary>
        /// BooleanJsonConverter is applied to this member alone, so emailConfirmed may be parsed
        /// differently from the other flags. A false value is still omitted on write.
        /// </summary>
        [JsonPropertyName("emailConfirmed")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        [JsonConverter(typeof(BooleanJsonConverter))]
        public bool EmailConfirmed { get; set; }

        [JsonPropertyName("city")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string City { get; set; }

        [JsonPropertyName("language")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Language { get; set; }

        [JsonPropertyName("employee")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Employee { get; set; }

        [JsonPropertyName("lastAuthenticationFromRepositories")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string LastAuthenticationFromRepositories { get; set; }

        [JsonPropertyName("user_uuid")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string UserUuid { get; set; }

        [JsonPropertyName("company")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Company { get; set; }

        [JsonPropertyName("email")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Email { get; set; }

        /// <summary>
        /// Read with default handling, which accepts only JSON true or false and throws a
        /// JsonException on a quoted string or a number.
        /// </summary>
        [JsonPropertyName("twoFaActive")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool TwoFaActive { get; set; }

        [JsonPropertyName("info")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Info { get; set; }

        [JsonPropertyName("zip")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Zip { get; set; }

        [JsonPropertyName("address")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Address { get; set; }

        [JsonPropertyName("hasRememberMe")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool HasRememberMe { get; set; }

        [JsonPropertyName("telephone")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Telephone { get; set; }

        /// <summary>
        /// Non-nullable long: a missing member reads as 0, and 0 is skipped on write, so absent and
        /// zero cannot be told apart.
        /// </summary>
        [JsonPropertyName("passwordCreationTime")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long PasswordCreationTime { get; set; }

        [JsonPropertyName("userId")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string UserId { get; set; }

        /// <summary>
        /// Declared as a string, while the separate LastSynchroFromRepositories class models an
        /// object with an extrawsrest number. This property binds only a JSON string or null.
        /// </summary>
        [JsonPropertyName("lastSynchroFromRepositories")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string LastSynchroFromRepositories { get; set; }

        [JsonPropertyName("firstName")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string FirstName { get; set; }

        /// <summary>
        /// A false value is omitted on write, like the other plain bool members.
        /// </summary>
        [JsonPropertyName("usingDelegatedAuthentication")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool UsingDelegatedAuthentication { get; set; }

        [JsonPropertyName("forgotPasswordCustomUrl")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string ForgotPasswordCustomUrl { get; set; }

        /// <summary>
        /// Same rule as PasswordCreationTime: a tenant id of 0 and a missing tenant id both end up
        /// as 0 and are omitted when written.
        /// </summary>
        [JsonPropertyName("tenantId")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long TenantId { get; set; }

        [JsonPropertyName("username")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Username { get; set; }
    }
}
