// Stand-in for the visual-programming host's conversions between goo and plain values.
using System.Drawing;
using System.Globalization;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel
{
    /// <summary>
    /// ToGoo here turns only numbers, integers, text, booleans and colours into their own goo, so
    /// points, meshes and other geometry land in GH_ObjectWrapper, unlike the host, which gives
    /// geometry its own goo.
    /// </summary>
    public static class GH_Convert
    {
        /// <summary>Wraps a plain value in its goo; goo and null pass through.</summary>
        public static IGH_Goo ToGoo(object value)
        {
            switch (value)
            {
                case null: return null;
                case IGH_Goo goo: return goo;
                case double d: return new GH_Number(d);
                case float f: return new GH_Number(f);
                case int i: return new GH_Integer(i);
                case string s: return new GH_String(s);
                case bool b: return new GH_Boolean(b);
                case Color c: return new GH_Colour(c);
                default: return new GH_ObjectWrapper(value);
            }
        }

        /// <summary>Converts goo to the type a component asks for, as the host casts data on a wire.</summary>
        public static bool TryConvert<T>(IGH_Goo goo, out T value)
        {
            value = default;
            if (goo == null) return false;
            if (goo is T same) { value = same; return true; }
            object raw = goo.ScriptVariable();
            if (raw is T plain) { value = plain; return true; }
            if (goo.CastTo(out value)) return true;
            var target = typeof(T);
            try
            {
                if (target == typeof(string)) { value = (T)(object)goo.ToString(); return true; }
                if (target == typeof(IGH_Goo) || target == typeof(object)) { value = (T)(object)goo; return true; }
                if (raw is string text)
                {
                    if (target == typeof(double)) { value = (T)(object)double.Parse(text, CultureInfo.InvariantCulture); return true; }
                    if (target == typeof(int)) { value = (T)(object)int.Parse(text, CultureInfo.InvariantCulture); return true; }
                    if (target == typeof(bool)) { value = (T)(object)bool.Parse(text); return true; }
                    return false;
                }
                if (raw is IConvertible && (target == typeof(double) || target == typeof(int) || target == typeof(bool)))
                {
                    object number = target == typeof(int) ? Math.Round(Convert.ToDouble(raw, CultureInfo.InvariantCulture)) : raw;
                    value = (T)Convert.ChangeType(number, target, CultureInfo.InvariantCulture);
                    return true;
                }
                if (target == typeof(GH_Number) && raw is IConvertible) { value = (T)(object)new GH_Number(Convert.ToDouble(raw, CultureInfo.InvariantCulture)); return true; }
                if (target == typeof(GH_Integer) && raw is IConvertible) { value = (T)(object)new GH_Integer(Convert.ToInt32(raw, CultureInfo.InvariantCulture)); return true; }
                if (target == typeof(GH_String)) { value = (T)(object)new GH_String(goo.ToString()); return true; }
            }
            catch (FormatException) { }
            catch (InvalidCastException) { }
            return false;
        }

        public static Rectangle ToRectangle(RectangleF rectangle) => Rectangle.Round(rectangle);
    }
}
