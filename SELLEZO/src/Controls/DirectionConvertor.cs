using System;
using System.ComponentModel;
using System.Globalization;

namespace SELLEZO.Controls
{
    /// <summary>
    /// Converts XAML text such as "Left" or "up" into a Direction; case is ignored.
    /// </summary>
    public class DirectionConvertor : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text && Enum.TryParse(text.Trim(), true, out Direction direction))
            {
                return direction;
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}
