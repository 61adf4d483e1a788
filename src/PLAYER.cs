using UnityEngine;

/// <summary>
/// Each raiser invokes its event directly, so at least one handler must be subscribed before it is
/// called.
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
    public static void PhaserON() { IPhaserON(); }

    public delegate void PHASER_OFF();
    public static event PHASER_OFF IPhaserOFF;
    public static void PhaserOFF() { IPhaserOFF(); }

    public delegate void DIE();
    public static event DIE IDie;
    public static void Die() { IDie(); }
}
