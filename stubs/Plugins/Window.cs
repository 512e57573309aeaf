// Stands in for the borderless-window plug-in's Window class: it keeps the size limits, the border state and
// which drag or resize is under way; there is no real window to move.
public static class Window
{
    public static int MinWidth, MaxWidth, MinHeight, MaxHeight;
    public static bool Borders = true;
    public static bool Grabbing;
    public static string Resizing;

    public static void SetMinWidth(int v) { MinWidth = v; }
    public static void SetMaxWidth(int v) { MaxWidth = v; }
    public static void SetMinHeight(int v) { MinHeight = v; }
    public static void SetMaxHeight(int v) { MaxHeight = v; }

    public static void QuickDisableBorders() { Borders = false; }
    public static void QuickEnableBorders() { Borders = true; }

    public static void GrabStart() { Grabbing = true; }
    public static void GrabEnd() { Grabbing = false; }

    public static void ResizeLeftStart() { Resizing = "Left"; }
    public static void ResizeLeftEnd() { Resizing = null; }
    public static void ResizeDownLeftStart() { Resizing = "DownLeft"; }
    public static void ResizeDownLeftEnd() { Resizing = null; }
    public static void ResizeDownStart() { Resizing = "Down"; }
    public static void ResizeDownEnd() { Resizing = null; }
    public static void ResizeDownRightStart() { Resizing = "DownRight"; }
    public static void ResizeDownRightEnd() { Resizing = null; }
    public static void ResizeRightStart() { Resizing = "Right"; }
    public static void ResizeRightEnd() { Resizing = null; }
    public static void ResizeRightTopStart() { Resizing = "RightTop"; }
    public static void ResizeRightTopEnd() { Resizing = null; }
    public static void ResizeTopStart() { Resizing = "Top"; }
    public static void ResizeTopEnd() { Resizing = null; }
    public static void ResizeTopLeftStart() { Resizing = "TopLeft"; }
    public static void ResizeTopLeftEnd() { Resizing = null; }
}
