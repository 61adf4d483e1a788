/*
 * Static shared state: the current security level and a paused flag.
 */
using UnityEngine;

public class Globals
{
    public enum SC
    {
        None,
        Low,
        Medium,
        High,
        Critical
    }

    public static SC Security;
    public static bool Paused = false;
}
