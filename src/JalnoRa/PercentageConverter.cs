/*
 * Multiplies a bound double by a factor taken from the converter parameter, which is parsed with
 * the invariant culture. A non-double value or an unparsable parameter gives NaN, and converting
 * back throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;



namespace JalnoRa
{
    public class PercentageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double)
            {
                double dValue = (double)value;
                double dPercent;
                // Example: value 200 with parameter "0.5" returns 100.0. A null parameter passes
                // null to TryParse, which fails, so the result is NaN.
                if (double.TryParse(parameter != null ? parameter.ToString() : null, NumberStyles.Any, CultureInfo.InvariantCulture, out dPercent))
                {
                    return dValue * dPercent;
                }
            }
            return double.NaN;
        }

        public object ConvertBack(object value, Type target, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
