/*
 * A logging hook whose Log method throws away every message.
 */
using UnityEngine;

public class UniRateDebug
{
    public static void Log(object message)
    {
    }
}
