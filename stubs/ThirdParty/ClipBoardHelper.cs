// Stand-in for the native clipboard plug-in: keeps the copied text in memory.
public static class ClipBoardHelper
{
    private static string text;

    public static string ClipBoard
    {
        get { return text; }
        set { text = value; }
    }
}
