/*
 * Each Set_ method writes its Globals.SC level to Globals.Security before raising its own event,
 * so handlers already see the new level.
 */
using UnityEngine;

public class SM
{
    public delegate void EVENT_Set_None();
    public static event EVENT_Set_None SET_NONE;
    public static void Set_None() 
    {
        Globals.Security = Globals.SC.None;

        // Raising the event with no subscribers throws NullReferenceException, which the empty
        // catch swallows; it also swallows a handler's exception, and the handlers after that one
        // are skipped.
        try { SET_NONE(); }
        catch { }
    }

    public delegate void EVENT_Set_Low();
    public static event EVENT_Set_Low SET_LOW;
    public static void Set_Low() 
    {
        Globals.Security = Globals.SC.Low;

        try { SET_LOW(); }
        catch { }
    }

    public delegate void EVENT_Set_Medium();
    public static event EVENT_Set_Medium SET_MEDIUM;
    public static void Set_Medium() 
    {
        Globals.Security = Globals.SC.Medium;

        try { SET_MEDIUM(); }
        catch { }
    }

    public delegate void EVENT_Set_High();
    public static event EVENT_Set_High SET_HIGH;
    public static void Set_High() 
    {
        Globals.Security = Globals.SC.High;

        try { SET_HIGH(); }
        catch { }
    }

    public delegate void EVENT_Set_Critical();
    public static event EVENT_Set_Critical SET_CRITICAL;
    public static void Set_Critical() 
    {
        Globals.Security = Globals.SC.Critical;

        try { SET_CRITICAL(); }
        catch { }
    }
}
