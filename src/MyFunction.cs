/*
 * Converts a DateTime to whole seconds since the Unix epoch, with no time zone change; one day
 * after the epoch gives 86400.
 */
using System;

public class MyFunction
{
    /// <summary>
    /// 1970-01-01 00:00 起的整秒数
    /// </summary>
    public static int ConvertDateTimeInt(DateTime time)
    {
        return (int)(time - new DateTime(1970, 1, 1)).TotalSeconds;
    }
}
