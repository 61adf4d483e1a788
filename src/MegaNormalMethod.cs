/*
 * Further option enums for the Mega tools: normal methods and types, volume shapes, interpolation,
 * handles, paint blending, link sources, hose shapes and smoothing, render and image settings, and
 * job kinds.
 */
using UnityEngine;

public enum MegaNormalMethod
{
	Unity,
	Mega
}

public enum MegaNormType
{
	Normals,
	Vertices,
	Average
}

public enum MegaVolumeType
{
	Box,
	Sphere
}

public enum MegaInterpMethod
{
	None,
	Linear,
	Bez
}

public enum MegaHandleType
{
	Position,
	Free
}

public enum MegaPaintMode
{
	Add,
	Subtract,
	Set,
	Multiply
}

public enum MegaLinkSrc
{
	Position,
	LocalPosition,
	Rotation,
	LocalRotation,
	Scale,
	DotRotation,
	Angle,
	RotationXY,
	RotationXZ,
	RotationYZ,
}

public enum MegaHoseType
{
	Round,
	Rectangle,
	DSection
}

public enum MegaHoseSmooth
{
	SMOOTHALL,
	SMOOTHNONE,
	SMOOTHSIDES,
	SMOOTHSEGS,
}

/// <summary>
/// Names match Unity's 16-bit RGB565 and 32-bit ARGB32 texture formats.
/// </summary>
public enum RenderColorDepth 
{
	RGB565,
	ARGB32
}

public enum ReflectionRenderResolution
{
	Low,
	Medium,
	High
}

public enum IMGFormat 
{
	Tga,
	Jpg
}

public enum MegaJobType
{
	Modifier,
	FaceNormalCalc,
	VertexNormalCalc,
	FaceTangentCalc,
	VertexTangentCalc
}
