/*
 * Builds the JSON request body for a federated search: callers fill the paging, ordering,
 * selection, source and login properties, and any property still at its default is dropped from
 * the output. Paging can resume through next_start, a space-separated token that
 * ForgeNextStartParameterForFederatedSearch assembles from a start index, a page size and two
 * static settings, MagicNumber and NumberOfParameters. Those settings are shared by every instance
 * and every thread, so they must be set before a token is forged, and changing them affects every
 * later token.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace GalteTix.Models.HTTP.FederatedSearch
{
    public class FederatedSearchQuery
    {
        /// <summary>
        /// Starts as asc, which differs from the string default of null, so order_by is written
        /// unless it is set to null.
        /// </summary>
        [JsonPropertyName("order_by")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string OrderBy { get; set; } = "asc";

        [JsonPropertyName("order_field")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string OrderField { get; set; }

        /// <summary>
        /// For the nullable numbers and flags only null counts as default, so a Start of 0 or a
        /// WithSynthesis of false is still written.
        /// </summary>
        [JsonPropertyName("start")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? Start { get; set; }

        /// <summary>
        /// Kept as text rather than a number; ForgeNextStartParameterForFederatedSearch returns
        /// values of this shape, and Infos in the reply carries a next_start of the same type.
        /// </summary>
        [JsonPropertyName("next_start")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string NextStart { get; set; }

        [JsonPropertyName("nresults")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public long? Nresults { get; set; }

        [JsonPropertyName("refine")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Refine Refine { get; set; }

        [JsonPropertyName("query")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Query { get; set; }

        [JsonPropertyName("label")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Label { get; set; }

        [JsonPropertyName("locale")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Locale { get; set; }

        [JsonPropertyName("tenant")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Tenant { get; set; }

        [JsonPropertyName("select_predicate")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<string> SelectPredicate { get; set; }

        [JsonPropertyName("select_file")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<string> SelectFile { get; set; }

        [JsonPropertyName("select_snippets")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<string> SelectSnippets { get; set; }

        [JsonPropertyName("select_synthesis")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<string> SelectSynthesis { get; set; }

        [JsonPropertyName("select_exclude_synthesis")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<string> SelectExcludeSynthesis { get; set; }

        [JsonPropertyName("with_synthesis")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? WithSynthesis { get; set; }

        [JsonPropertyName("with_synthesis_hierarchical")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? withSynthesisHierarchical { get; set; }

        [JsonPropertyName("source")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public List<string> Source { get; set; }

        [JsonPropertyName("indexmode")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public string Indexmode { get; set; }

        [JsonPropertyName("login")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public Login Login { get; set; }

        [JsonPropertyName("with_synthesis_attribute")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? WithSynthesisAttribute { get; set; }

        [JsonPropertyName("with_nls")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool? WithNls { get; set; }

        [JsonPropertyName("specific_source_parameter")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public SpecificSourceParameter SpecificSourceParameter { get; set; }

        private static string magicNumber = "";
        public static string MagicNumber
        {
            get
            {
                return magicNumber;
            }
            set
            {
                magicNumber = value;
            }
        }

        private static int numberOfParameters = 0;
        public static int NumberOfParameters
        {
            get
            {
                return numberOfParameters;
            }
            // Negative values are clamped to 0, so the repeat count used in the forged token is
            // never negative and Enumerable.Repeat cannot throw for it.
            set
            {
                numberOfParameters = value < 0 ? 0 : value;
            }
        }

        /// <summary>
        /// Joins with spaces a 0, the start index, one 0 per NumberOfParameters, the page number
        /// from integer division of start by page size, and MagicNumber. For start 40, page size
        /// 20, two parameters and a MagicNumber of m, this gives "0 40 0 0 2 m"; start 45 still
        /// gives page 2 because the division truncates. A page size of 0 throws
        /// DivideByZeroException.
        /// </summary>
        public static string ForgeNextStartParameterForFederatedSearch(int startIndexOfRequest, int numberOfResultPerRequest)
        {
            return $"0 {startIndexOfRequest} {string.Concat(Enumerable.Repeat("0 ", numberOfParameters))}{startIndexOfRequest / numberOfResultPerRequest} {MagicNumber}";
        }
    }
}
