/*
 * Holds one display's id, pixel size, primary flag, origin and DPI.
 */
namespace Core.Capturing;

public record DisplayInfo(int Id, int Width, int Height, bool IsPrimary, int BoundsX, int BoundsY, int DpiX, int DpiY);
