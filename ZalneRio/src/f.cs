/*
 * Declares four static string-to-int dictionaries, none created here, so each is null until
 * assigned.
 */
using System;
using System.Collections.Generic;

internal class f
{
    #region dictionaries

    internal static Dictionary<String, int> hn;

    internal static Dictionary<String, int> ho;

    internal static Dictionary<String, int> hp;

    internal static Dictionary<String, int> hq;

    #endregion dictionaries
}
