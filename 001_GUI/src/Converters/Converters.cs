/*
 * Converts view model values for the main window: a blur radius and a frame rate text.
 */
using System.Globalization;
using Avalonia.Data.Converters;

namespace Ptnshift.Converters;

public class BoolToBlurRadiusConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => value is true ? 10.0 : 0.0;
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}

public class FrameRateConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => $"{value:0} fps";
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
}
