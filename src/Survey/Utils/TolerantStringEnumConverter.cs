using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Writes an enum as its name and reads back an unknown name or number as the default value
    /// given to the attribute.
    /// </summary>
    public class TolerantStringEnumConverter : StringEnumConverter
    {
        private readonly object _defaultValue;

        public TolerantStringEnumConverter(object defaultValue)
        {
            _defaultValue = defaultValue;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }
            catch (JsonSerializationException)
            {
                return _defaultValue;
            }
        }
    }
}
