/*
 * Turns a report properties object into the flat JSON string sent with new-style events, by
 * reflecting over its public properties. One static StringBuilder is shared by all calls and
 * cleared at the start of each call.
 */
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace NORROTIX
{
    public class ReportHelper
    {
        private static StringBuilder stringBuilder=new StringBuilder();
        /// <summary>
        /// Builds one flat JSON object from every public property of obj, with all values written
        /// as escaped JSON strings. A null obj gives an empty string, not "{}".
        /// </summary>
        public static string ToNewReportJsonProperties<T>(T obj) where T:NewReportJsonProperties
        {
            string result="";
            if (obj != null)
            {
                stringBuilder.Clear();
                var props= obj.GetType().GetProperties();
                stringBuilder.Append("{");
                for (int i = 0; i < props.Length; i++)
                {
                    var prop = props[i];
                    // Null and empty values are both skipped, so a string cleared to "" is left
                    // out. Ints always give a non-empty string, so they always appear; for
                    // example, game_total 0 becomes "game_total":"0".
                    var value = prop.GetValue(obj, null) == null ? "" : prop.GetValue(obj, null).ToString();
                    if (!string.IsNullOrEmpty(value))
                    {
                        // UnsafeRelaxedJsonEscaping leaves non-ASCII text such as Chinese
                        // unescaped while still escaping quotes and backslashes.
                        stringBuilder.Append($"\"{prop.Name}\":\"{JsonEncodedText.Encode(value, JavaScriptEncoder.UnsafeRelaxedJsonEscaping).Value}\"");
                        // The comma depends only on position, not on whether a later property is
                        // written, so a trailing comma can appear. For example, a="x" followed by
                        // an empty last b gives {"a":"x", and the trim below turns that into
                        // {"a":"x"}.
                        if (i < props.Length-1)
                        {
                            stringBuilder.Append(",");
                        }
                    }

                }

                result = stringBuilder.ToString();
                if (result.EndsWith(","))
                {
                    result=result.TrimEnd(',');
                }
                result += "}";
                
            }
            return result;
        }
    }
}
