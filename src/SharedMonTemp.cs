/// <summary>
/// Plain data holder for a serial, an index and a size, with no behavior.
/// </summary>
public class SharedMonTemp
{
    public ulong Serial;
    public int Index;
    public int Size;
}
