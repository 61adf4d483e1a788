using UnityEngine;

/// <summary>
/// Activate, Deactivate and Die invoke their events directly, so at least one handler must be
/// subscribed before they are called; PhaserON and PhaserOFF raise theirs only when one is.
/// </summary>
public class PLAYER
{
    public delegate void ACTIVATE();
    public static event ACTIVATE IActivate;
    public static void Activate() { IActivate(); }

    public delegate void DEACTIVATE();
    public static event DEACTIVATE IDeactivate;
    public static void Deactivate() { IDeactivate(); }

    public delegate void PHASER_ON();
    public static event PHASER_ON IPhaserON;
    public static void PhaserON() { if (IPhaserON != null) IPhaserON(); }

    public delegate void PHASER_OFF();
    public static event PHASER_OFF IPhaserOFF;
    public static void PhaserOFF() { if (IPhaserOFF != null) IPhaserOFF(); }

    public delegate void DIE();
    public static event DIE IDie;
    public static void Die() { IDie(); }
}
