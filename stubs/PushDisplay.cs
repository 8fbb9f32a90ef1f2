/* Stand-in for the Push's USB display: keeps the last frame in push-display.bgra in the temp folder. */
public class PushDisplay
{
    private FileStream? device;

    public void Connect() => device = File.Create(Path.Combine(Path.GetTempPath(), "push-display.bgra"));

    public void SendFrame(byte[] frame)
    {
        device!.Position = 0;
        device.Write(frame);
        device.Flush();
    }

    public void Disconnect() => device?.Dispose();
}
