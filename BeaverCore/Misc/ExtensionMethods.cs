using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace BeaverCore.Misc
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// A full copy through serialization, so the copy shares no object with the original.
        /// </summary>
        public static T DeepClone<T>(this T obj)
        {
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, obj);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        public static double Round2digits(this double value) => Math.Round(value, 2);

        /// <summary>
        /// Two decimals in the invariant culture, e.g. 0.8449 gives "0.84".
        /// </summary>
        public static string Format2digits(this double value) => value.ToString("0.00", CultureInfo.InvariantCulture);

        public static string Format2digits(this double? value) => value.HasValue ? value.Value.Format2digits() : "-";

        /// <summary>
        /// The text of the member's [Description], or its name when it has none.
        /// </summary>
        public static string GetEnumDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }
    }
}
