/*
 * Weapon ids as integers; Hands is left at its default value, 0.
 */
using UnityEngine;

public class Guns {
    public static readonly int Hands;
    public static readonly int Synaptic = 1;
    public static readonly int Pulser = 2;
    public static readonly int PhotonCannon = 3;
}
