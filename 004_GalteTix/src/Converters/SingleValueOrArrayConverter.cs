/*
 * Reads a JSON value that may be one string or an array of strings into a list, so "a" gives ["a"]
 * and ["a","b"] gives both. Any other token gives an empty list rather than null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GalteTix.Converters
{
    internal class SingleValueOrArrayConverter<T> : JsonConverter<List<string>>
    {
        public override List<string> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            List<string> result = new List<string>();

            // Use reader to read the value
            if (reader.TokenType == JsonTokenType.String)
            {
                result = new List<string> { reader.GetString() };
            }
            else if (reader.TokenType == JsonTokenType.StartArray)
            {
                // Each element must be a string or null, because GetString throws on numbers,
                // booleans or nested containers. The loop stops on the closing bracket, which is
                // where the serializer expects the reader to be left.
                while (reader.Read())
                {
                    if (reader.TokenType == JsonTokenType.EndArray)
                    {
                        break;
                    }
                    result.Add(reader.GetString());
                }
            }
            else
            {
                // An object is read past as a whole, so the reader ends on its last token.
                reader.Skip();
            }
            return result;
        }

        public override void Write(Utf8JsonWriter writer, List<string> value, JsonSerializerOptions options)
        {
            throw new NotImplementedException("Not implemented WriteJson for SingleValueOrArrayConverter in TagValue used in GetAllMembersInCollabSpaceResponse.");
        }
    }
}
