// Stand-in for JsonFx.Json: JsonWriter.Serialize writes an object (the game passes a Dictionary<string, object>
// of strings and numbers) as JSON text, done with System.Text.Json.
using System.Text.Encodings.Web;
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonWriter
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string Serialize(object value) => JsonSerializer.Serialize(value, options);
    }
}
