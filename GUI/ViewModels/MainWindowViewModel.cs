/* What the main window shows and does. */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Avalonia;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using CommunityToolkit.Mvvm.ComponentModel;
using Core.Capturing;
using Core.Settings;

namespace GUI.ViewModels;

public partial class MainWindowViewModel(DisplayServiceBase displayService, AppSettings settings) : ViewModelBase
{
    /// <summary>
    /// The captured region is fixed at 960 by 160 pixels; at 4 bytes per BGRA pixel a frame is
    /// 614,400 bytes.
    /// </summary>
    private const int FrameWidth = 960, FrameHeight = 160;
    private readonly PushDisplay push = new();
    /// <summary>
    /// Set only by a successful capture; read by the inspect command, null until then.
    /// </summary>
    private byte[]? lastFrame;
    /// <summary>
    /// Set by ExecuteInspectLastFrame and opened by ExecuteOpenLastFrameDump; null until a dump is
    /// written.
    /// </summary>
    private string? dumpPath;

    [ObservableProperty] private bool checkPermissionRequired;
    [ObservableProperty] private Bitmap? captureImage;
    [ObservableProperty] private double frameRate;
    [ObservableProperty] private bool debugProp;
    [ObservableProperty] private DisplayInfo? display;
    [ObservableProperty] private int captureXProp;
    [ObservableProperty] private int captureYProp;
    [ObservableProperty] private int captureFrameRateProp = 30;
    [ObservableProperty] private bool captureProp;
    [ObservableProperty] private bool autoLocateProp;
    [ObservableProperty] private bool previewProp;
    [ObservableProperty] private bool connectionProp;
    [ObservableProperty] private string status = "";

    public ObservableCollection<DisplayInfo> DisplayList => displayService.AvailableDisplays;

    /// <summary>
    /// Saves on every change, including the default picked at startup; a null display clears the
    /// saved id.
    /// </summary>
    partial void OnDisplayChanged(DisplayInfo? value)
    {
        settings.SelectedDisplayId = value?.Id;
        settings.Save();
    }

    /// <summary>
    /// CheckPermissionRequired ends up true when this one capture succeeds and false when it fails.
    /// </summary>
    public Task ExecuteCheckPermissionAsync() => Task.FromResult(CheckPermissionRequired = CaptureFrame());

    /// <summary>
    /// Each call flips CaptureProp, so a second call stops the running loop after its current
    /// frame. Each pass sleeps the rest of the frame budget, at least 1 ms, and a rate of 0 or less
    /// counts as 1 fps: at 30 fps the budget is 1000/30 = 33 ms, so a 13 ms capture waits 20 ms.
    /// </summary>
    public async Task ExecuteToggleCaptureAsync()
    {
        CaptureProp = !CaptureProp;
        while (CaptureProp)
        {
            var frame = Stopwatch.StartNew();
            CaptureFrame();
            await Task.Delay(Math.Max(1, 1000 / Math.Max(1, CaptureFrameRateProp) - (int)frame.ElapsedMilliseconds));
            // Elapsed spans the capture and the delay, so this is the achieved rate: 33 ms gives
            // about 30 fps.
            FrameRate = 1000 / frame.Elapsed.TotalMilliseconds;
        }
    }

    private bool CaptureFrame()
    {
        // Display must be set before capturing, since its fields are read below.
        var display = Display!;
        // With auto-locate the region is centred on the pointer and kept inside the display: a
        // pointer at 1000,500 gives 520,420. Without a pointer position the old offsets stay. On a
        // display smaller than 960x160, Clamp's upper bound falls below 0 and Clamp throws.
        if (AutoLocateProp && displayService.GetPointerPosition(display) is { } pointer)
        {
            CaptureXProp = Math.Clamp(pointer.X - FrameWidth / 2, 0, display.Width - FrameWidth);
            CaptureYProp = Math.Clamp(pointer.Y - FrameHeight / 2, 0, display.Height - FrameHeight);
        }
        var frame = new byte[FrameWidth * FrameHeight * 4];
        // On failure nothing else changes: lastFrame, the device and the preview keep the previous
        // frame.
        if (!displayService.CaptureRegion(display, CaptureXProp, CaptureYProp, FrameWidth, FrameHeight, frame))
        {
            Status = $"Region at {CaptureXProp},{CaptureYProp} leaves display {display.Id}";
            return false;
        }
        lastFrame = frame;
        // lastFrame is kept either way; the device gets the frame only while connected and the
        // preview only while previewing.
        if (ConnectionProp)
            push.SendFrame(frame);
        if (PreviewProp)
            CaptureImage = ToBitmap(frame);
        return true;
    }

    /// <summary>
    /// Copies frame.Length bytes into the locked pixel buffer, so the array must hold exactly one
    /// 960x160 BGRA frame.
    /// </summary>
    private static WriteableBitmap ToBitmap(byte[] frame)
    {
        var bitmap = new WriteableBitmap(new PixelSize(FrameWidth, FrameHeight), new Vector(96, 96), PixelFormat.Bgra8888, AlphaFormat.Opaque);
        using (var buffer = bitmap.Lock())
            Marshal.Copy(frame, 0, buffer.Address, frame.Length);
        return bitmap;
    }

    /// <summary>
    /// Expects ConnectionProp to already hold the wanted state. If connecting or disconnecting
    /// throws, ConnectionProp is reset to false and the message goes to Status.
    /// </summary>
    public Task ExecuteToggleConnectionAsync()
    {
        try
        {
            if (ConnectionProp)
                push.Connect();
            else
                push.Disconnect();
            Status = $"Push display {(ConnectionProp ? "connected" : "disconnected")}";
        }
        catch (Exception e)
        {
            ConnectionProp = false;
            Status = $"Push display failed: {e.Message}";
        }
        return Task.CompletedTask;
    }

    public void ExecuteInspectLastFrame()
    {
        if (lastFrame == null)
        {
            Status = "No frame captured yet";
            return;
        }
        // Each dump overwrites the same last-frame.png in the temp folder.
        dumpPath = Path.Combine(Path.GetTempPath(), "last-frame.png");
        ToBitmap(lastFrame).Save(dumpPath);
        Status = $"Dumped {FrameWidth}x{FrameHeight} frame to {dumpPath}";
    }

    public void ExecuteOpenLastFrameDump()
    {
        try
        {
            // Opens the dump with the system's default handler; with no dump path the start
            // throws, and the catch reports that no dump exists yet.
            Process.Start(new ProcessStartInfo(dumpPath!) { UseShellExecute = true });
            Status = $"Opened {dumpPath}";
        }
        catch
        {
            Status = dumpPath == null ? "No frame dump yet" : $"Nothing can open {dumpPath}";
        }
    }
}
