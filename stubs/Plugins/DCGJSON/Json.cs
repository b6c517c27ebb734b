// Stand-in for DCGJSON.Json (a JSON plug-in): hands the text to LitJson and returns plain objects (Dictionary<string, object>, List<object>, string, long/int, double, bool, null).
using System.Collections.Generic;
using LitJson;

namespace DCGJSON
{
    public static class Json
    {
        /// <summary>The parsed value, or null when the text is not valid JSON.</summary>
        public static object Deserialize(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            try
            {
                return ToPlain(JsonMapper.ToObject(json));
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object ToPlain(JsonData data)
        {
            if (data == null)
            {
                return null;
            }
            if (data.IsObject)
            {
                var dict = new Dictionary<string, object>();
                foreach (var key in data.Keys)
                {
                    dict[key] = ToPlain(data[key]);
                }
                return dict;
            }
            if (data.IsArray)
            {
                var list = new List<object>();
                for (int i = 0; i < data.Count; i++)
                {
                    list.Add(ToPlain(data[i]));
                }
                return list;
            }
            if (data.IsString) return (string)data;
            if (data.IsInt) return (int)data;
            if (data.IsLong) return (long)data;
            if (data.IsDouble) return (double)data;
            if (data.IsBoolean) return (bool)data;
            return null;
        }
    }
}
