/*
 * Converts view model values for the main window: a blur radius and a frame rate text.
 */
using Avalonia.Data.Converters;

namespace Ptnshift.Converters;

public class BoolToBlurRadiusConverter() : FuncValueConverter<bool, double>(value => value ? 10.0 : 0.0);

public class FrameRateConverter() : FuncValueConverter<double, string>(value => $"{value:0} fps");
