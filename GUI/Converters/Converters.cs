/* Blur radius and frame rate text for the main window. */
using Avalonia.Data.Converters;

namespace Ptnshift.Converters;

public class BoolToBlurRadiusConverter() : FuncValueConverter<bool, double>(value => value ? 10.0 : 0.0);

public class FrameRateConverter() : FuncValueConverter<double, string>(value => $"{value:0} fps");
