/*
 * Unity layer numbers as constants; all lie in 0 to 31, so 1 << Layers.Player builds a layer mask.
 */
using UnityEngine;

public class Layers {
	public const int Default = 0, TransparentFX = 1, IgnoreRayCast = 2, Water = 4, NayLighting = 8, StaticLighting = 9, Level = 10, Enemy = 15, SecuritySensor = 16,  Player = 20, Weapon = 21, Debris = 22, Objects = 23, Interactive = 24, Synaptic = 25, VFX = 30, HUD = 31;
}
