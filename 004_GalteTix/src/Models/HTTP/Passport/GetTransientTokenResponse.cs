/*
 * Holds the reply to a transient token request in snake_case OAuth-style names. A success body
 * carries an access token with its type, its lifetime, and the auth and reauth URLs. An error body
 * carries an error code with its description, and the members of the other kind stay null.
 */
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Passport
{
    public class GetTransientTokenResponse
    {
        [JsonPropertyName("access_token")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string AccessToken { get; set; }

        [JsonPropertyName("token_type")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string TokenType { get; set; }

        /// <summary>
        /// Nullable, so a missing expires_in stays null instead of 0; in OAuth the value is a
        /// lifetime in seconds.
        /// </summary>
        [JsonPropertyName("expires_in")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? ExpiresIn { get; set; }

        [JsonPropertyName("x3ds_auth_url")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string X3DsAuthUrl { get; set; }

        [JsonPropertyName("x3ds_reauth_url")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string X3DsReauthUrl { get; set; }

        [JsonPropertyName("error")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Error { get; set; }

        [JsonPropertyName("error_description")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string ErrorDescription { get; set; }
    }
}
