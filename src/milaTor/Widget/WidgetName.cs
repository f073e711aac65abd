namespace milaTor.Widget
{
    /// <summary>
    /// The widgets the WidgetDatabase knows. Unity saves the value as its integer, so append new
    /// names at the end.
    /// </summary>
    public enum WidgetName
    {
        DailyPanel
    }
}
