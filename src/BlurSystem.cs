/// <summary>
/// Keeps the screen's blur mode; drawing it is the renderer's.
/// </summary>
public static class BlurSystem
{
    public static BlurMode Mode;

    public static void BlurScreen(BlurMode p_mode)
    {
        Mode = p_mode;
    }

    public static void BlurStop()
    {
        Mode = BlurMode.NoBlur;
    }
}
