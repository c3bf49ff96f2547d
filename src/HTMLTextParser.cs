public class HTMLTextParser
{
    /// <summary>
    /// Replaces "{0}", "{1}" ... in text with the values in order.
    /// </summary>
    public static string FillParams(string text, string[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            text = text.Replace("{" + i + "}", values[i]);
        }
        return text;
    }
}
