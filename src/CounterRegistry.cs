/*
 * Process-wide static map from string keys to integers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using server.Properties;

internal class CounterRegistry
{
    /// <summary>
    /// Null until assigned; reads before that throw.
    /// </summary>
    internal static Dictionary<String, int> Counters;
}
