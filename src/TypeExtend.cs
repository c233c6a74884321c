using System;
using System.Globalization;

public static class TypeExtend
{
    /// <summary>
    /// The number the text holds, or 0 when it is not a whole number.
    /// </summary>
    public static int ToInt(this string s)
    {
        int value;
        return int.TryParse(s == null ? null : s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
    }

    public static int ToInt(this Enum e)
    {
        return Convert.ToInt32(e);
    }

    /// <summary>
    /// The ISO 8601 week of the year, 1 to 53, weeks starting on Monday.
    /// </summary>
    public static int WeekOfYear(DateTime dt)
    {
        return ISOWeek.GetWeekOfYear(dt);
    }
}
