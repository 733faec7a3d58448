public class MyUtils
{
    /// <summary>
    /// True for null, empty or white space only.
    /// </summary>
    public static bool IsStringBlank(string s)
    {
        return string.IsNullOrWhiteSpace(s);
    }
}
