/*
 * Shared enums for the Mega modifier code, covering axes, falloff, channels, deform and
 * integration modes and material presets, plus a context struct that holds a bounding box, offset,
 * modifier and GameObject.
 */
using UnityEngine;

public enum MegaAffect
{
	X,
	Y,
	Z,
	XY,
	XZ,
	YZ,
	XYZ,
	None,
}

public enum MegaAxis
{
	X,
	Y,
	Z,
}

public enum MegaEffectAxis 
{
	X,
	Y,
	XY,
}

public enum MegaFallOff
{
	Gauss = 0,
	Linear = 1,
	Point = 2,
}

public enum MegaAlter
{
	Offset = 0,
	Scale = 1,
	Both = 2
}

public enum MegaChannel
{
	Red = 0,
	Green = 1,
	Blue = 2,
	Alpha = 3,
}

public enum MegaDeformType
{
	Old,
	RayCast,
	NearPoint
}

/// <summary>
/// Values are powers of two, so they combine with |; All is 32767, which sets bits 0 to 14 and so
/// includes every named channel.
/// </summary>
public enum MegaModChannel
{
	None   = 0,
	Verts  = 1,
	UV     = 2,
	UV1    = 4,
	UV2    = 8,
	Normals  = 16,
	Tris  = 32,
	Col  = 64,
	Selection  = 128,
	All    = 32767
}

public enum MeshShapeType
{
	Fill = 0,
	Tube,
	Box,
	Ribbon,
}

public enum MegaWeightChannel
{
	Red = 0,
	Green = 1,
	Blue = 2,
	Alpha = 3,
	/// <summary>
	/// Red to Alpha match MegaChannel's values 0 to 3; None adds 4.
	/// </summary>
	None = 4,
}

public enum MegaBlendAnimMode
{
	Replace,
	Additive,
}

public struct MegaModContext
{
	public MegaBox3		bbox;
	public Vector3		Offset;
	public MegaModifiers mod;
	public GameObject	go;
}

public enum MegaMorphAnimType
{
    Bezier,
    Hermite
}

public enum MegaRepeatMode
{
	Loop,
	Clamp,
	PingPong
}

public enum MegaIntegrator
{
	Euler,
	Verlet,
	VerletTimeCorrected,
	MidPoint,
}

public enum MegaMeltMat
{
	Ice,
	Glass,
	Jelly,
	Plastic,
	Custom
}

public enum MegaRubberType
{
	Custom,
	SoftRubber,
	HardRubber,
	Jelly,
	SoftLatex
}
