/*
 * Maps the JSON body of a person lookup onto classes for System.Text.Json. SywmApiResult is the
 * root, and its Result holds the person's profile fields. Result in turn holds lists of Language,
 * School, Skill and Work entries. Each property is bound by its JsonPropertyName, so the C# name
 * can differ from the wire key. A key missing from the JSON leaves its property at the default:
 * null for strings, objects, Uri and lists, zero for long, false for bool and Guid.Empty for the
 * Guid. Date values such as crdate, update and date_begin stay as strings and are never parsed.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.Swym
{
    /// <summary>
    /// One entry of Result.Languages, holding both a row id and a separate language_id.
    /// </summary>
    public class Language
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("language_id")]
        public string LanguageId { get; set; }

        [JsonPropertyName("iso_code")]
        public string IsoCode { get; set; }

        [JsonPropertyName("lang_english")]
        public string LangEnglish { get; set; }

        [JsonPropertyName("lang_native")]
        public string LangNative { get; set; }

        [JsonPropertyName("crdate")]
        public string Crdate { get; set; }

        [JsonPropertyName("update")]
        public string Update { get; set; }

        [JsonPropertyName("description")]
        public string Description { get; set; }

        /// <summary>
        /// Read as a JSON number into a long, so with default serializer options a quoted value
        /// such as "3" makes deserialization fail.
        /// </summary>
        [JsonPropertyName("level")]
        public long Level { get; set; }
    }

    /// <summary>
    /// The person profile carried in SywmApiResult.Result; the nb_ counters and profile_completion
    /// are numbers, while user_state, tenant_admin and tenant_su stay strings.
    /// </summary>
    public class Result
    {
        [JsonPropertyName("login")]
        public string Login { get; set; }

        [JsonPropertyName("first_name")]
        public string FirstName { get; set; }

        [JsonPropertyName("last_name")]
        public string LastName { get; set; }

        [JsonPropertyName("user_state")]
        public string UserState { get; set; }

        [JsonPropertyName("address")]
        public string Address { get; set; }

        [JsonPropertyName("canCreateCommunity")]
        public bool CanCreateCommunity { get; set; }

        [JsonPropertyName("city")]
        public string City { get; set; }

        [JsonPropertyName("company")]
        public string Company { get; set; }

        [JsonPropertyName("country")]
        public string Country { get; set; }

        [JsonPropertyName("country_code")]
        public string CountryCode { get; set; }

        [JsonPropertyName("email")]
        public string Email { get; set; }

        [JsonPropertyName("hash_key")]
        public string HashKey { get; set; }

        [JsonPropertyName("id")]
        public string Id { get; set; }

        /// <summary>
        /// Typed object, so the serializer keeps any non-null value as a JsonElement instead of
        /// converting it, and callers must check its ValueKind.
        /// </summary>
        [JsonPropertyName("job_title")]
        public object JobTitle { get; set; }

        [JsonPropertyName("username")]
        public string Username { get; set; }

        [JsonPropertyName("subject6wuri")]
        public string Subject6Wuri { get; set; }

        [JsonPropertyName("uid")]
        public string Uid { get; set; }

        [JsonPropertyName("tenant_admin")]
        public string TenantAdmin { get; set; }

        /// <summary>
        /// Kept as a raw JsonElement, as with JobTitle.
        /// </summary>
        [JsonPropertyName("tenant_lang")]
        public object TenantLang { get; set; }

        [JsonPropertyName("tenant_more_about_me")]
        public object TenantMoreAboutMe { get; set; }

        [JsonPropertyName("tenant_su")]
        public string TenantSu { get; set; }

        [JsonPropertyName("tenant_user_status")]
        public string TenantUserStatus { get; set; }

        /// <summary>
        /// Read as a Guid, so the JSON string must be valid GUID text; anything else, including
        /// null, throws JsonException.
        /// </summary>
        [JsonPropertyName("tenant_uuid")]
        public Guid TenantUuid { get; set; }

        [JsonPropertyName("zip")]
        public string Zip { get; set; }

        [JsonPropertyName("user_picture_fingerprint")]
        public string UserPictureFingerprint { get; set; }

        [JsonPropertyName("nb_medias")]
        public long NbMedias { get; set; }

        [JsonPropertyName("nb_posts")]
        public long NbPosts { get; set; }

        [JsonPropertyName("nb_questions")]
        public long NbQuestions { get; set; }

        /// <summary>
        /// Each interest arrives as a JsonElement; a missing key leaves the list null rather than
        /// empty.
        /// </summary>
        [JsonPropertyName("interests")]
        public List<object> Interests { get; set; }

        [JsonPropertyName("languages")]
        public List<Language> Languages { get; set; }

        [JsonPropertyName("links")]
        public List<object> Links { get; set; }

        [JsonPropertyName("schools")]
        public List<School> Schools { get; set; }

        [JsonPropertyName("skills")]
        public List<Skill> Skills { get; set; }

        [JsonPropertyName("works")]
        public List<Work> Works { get; set; }

        [JsonPropertyName("profile_completion")]
        public long ProfileCompletion { get; set; }

        /// <summary>
        /// The key contains a colon and is matched literally.
        /// </summary>
        [JsonPropertyName("ds6w:resourceUid")]
        public string Ds6WResourceUid { get; set; }
    }

    /// <summary>
    /// One entry of Result.Schools; not_finished stays a string and is not converted to bool.
    /// </summary>
    public class School
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("degree")]
        public string Degree { get; set; }

        [JsonPropertyName("description")]
        public object Description { get; set; }

        [JsonPropertyName("school_name")]
        public string SchoolName { get; set; }

        [JsonPropertyName("field_of_study")]
        public string FieldOfStudy { get; set; }

        [JsonPropertyName("date_begin")]
        public string DateBegin { get; set; }

        [JsonPropertyName("date_end")]
        public string DateEnd { get; set; }

        [JsonPropertyName("not_finished")]
        public string NotFinished { get; set; }

        [JsonPropertyName("crdate")]
        public string Crdate { get; set; }

        [JsonPropertyName("update")]
        public string Update { get; set; }

        /// <summary>
        /// Read into a Uri, so the JSON string must be text the Uri converter accepts, or
        /// deserialization fails.
        /// </summary>
        [JsonPropertyName("place")]
        public Uri Place { get; set; }
    }

    public class Skill
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("description")]
        public string Description { get; set; }

        [JsonPropertyName("level")]
        public long Level { get; set; }

        [JsonPropertyName("crdate")]
        public string Crdate { get; set; }

        [JsonPropertyName("update")]
        public string Update { get; set; }
    }

    /// <summary>
    /// Root type of the person lookup response.
    /// </summary>
    public class SywmApiResult
    {
        /// <summary>
        /// Typed object, so a JSON null gives null and any other value gives a JsonElement.
        /// </summary>
        [JsonPropertyName("request_id")]
        public object RequestId { get; set; }

        /// <summary>
        /// The count is kept as text, and Result is a single person object, not a list.
        /// </summary>
        [JsonPropertyName("nb_result")]
        public string NbResult { get; set; }

        [JsonPropertyName("result")]
        public Result Result { get; set; }

        [JsonPropertyName("sourceInfos")]
        public List<object> SourceInfos { get; set; }
    }

    /// <summary>
    /// One entry of Result.Works, handled like School, with work_name and industry in place of the
    /// school fields.
    /// </summary>
    public class Work
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("description")]
        public string Description { get; set; }

        [JsonPropertyName("work_name")]
        public string WorkName { get; set; }

        [JsonPropertyName("industry")]
        public string Industry { get; set; }

        [JsonPropertyName("date_begin")]
        public string DateBegin { get; set; }

        [JsonPropertyName("date_end")]
        public string DateEnd { get; set; }

        [JsonPropertyName("not_finished")]
        public string NotFinished { get; set; }

        [JsonPropertyName("crdate")]
        public string Crdate { get; set; }

        [JsonPropertyName("update")]
        public string Update { get; set; }

        [JsonPropertyName("place")]
        public Uri Place { get; set; }
    }
}
