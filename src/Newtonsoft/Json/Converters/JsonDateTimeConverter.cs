/*
 * Converts JSON values to and from DateTime for Newtonsoft.Json. Reading accepts native date
 * tokens, integers and numeric strings as Unix times, and other strings parsed with the current
 * culture, returning each result in local time. A blank or unparseable string, or any other token
 * type, becomes the SqlDateTime minimum instead of an error. Writing raises DateTime and
 * DateTimeOffset values to that same minimum and emits a "yyyy-MM-dd HH:mm:ss" string with no
 * offset.
 */
using Newtonsoft.Json;
using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Newtonsoft.Json.Converters
{
    internal class JsonDateTimeConverter : DateTimeConverterBase
    {
        private const string REGEX_NUMERIC = @"^[+-]?[0-9]+$";

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;

            if (reader.TokenType == JsonToken.Date) return ((DateTime)reader.Value).ToLocalTime();

            if (reader.TokenType == JsonToken.Integer)
            {
                // A null value becomes 0, which reads as the Unix epoch shown in local time.
                var unixTime = reader.Value != null ? (long)reader.Value : 0;
                return ToDateTime(unixTime);
            }
            else if (reader.TokenType == JsonToken.String)
            {
                string str = reader.Value.ToString();
                if (string.IsNullOrWhiteSpace(str))
                    return SqlDateTime.MinValue.Value;

                // An optional sign followed by digits, such as "1700000000", is treated as Unix
                // time; more digits than a long can hold make Convert.ToInt64 throw.
                if (IsNumeric(str))
                {
                    long unixTime = Convert.ToInt64(str);
                    return ToDateTime(unixTime);
                }
                else
                {
                    DateTime dt;
                    return DateTime.TryParse(str, CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.AssumeLocal, out dt) ? dt.ToLocalTime() : SqlDateTime.MinValue.Value;
                }
            }

            return SqlDateTime.MinValue.Value;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            string txt = string.Empty;
            DateTime datetime;

            if (value is DateTime)
            {
                datetime = (DateTime)value;
                // Earlier values are raised to the SqlDateTime minimum before formatting.
                if (datetime < SqlDateTime.MinValue.Value) datetime = SqlDateTime.MinValue.Value;
                txt = datetime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else if (value is DateTimeOffset)
            {
                DateTimeOffset dt = (DateTimeOffset)value;
                if (dt.DateTime < SqlDateTime.MinValue.Value) dt = SqlDateTime.MinValue.Value;
                txt = dt.DateTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else throw new Exception("时间格式错误.2");

            writer.WriteValue(txt);
        }

        private bool IsNumeric(string value)
        {
            return (new Regex(REGEX_NUMERIC)).IsMatch(value);
        }

        private DateTime ToDateTime(long unixTime)
        {
            // Ten or fewer characters count as seconds and more count as milliseconds: 1700000000
            // has 10 and is read as seconds, while 1700000000000 has 13 and is read as
            // milliseconds; a minus sign counts toward the length.
            var dt = unixTime.ToString().Length <= 10 ? DateTimeOffset.FromUnixTimeSeconds(unixTime) : DateTimeOffset.FromUnixTimeMilliseconds(unixTime);
            return dt.ToLocalTime().DateTime;
        }
    }
}
