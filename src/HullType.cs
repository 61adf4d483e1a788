/*
 * Chooses between two hull kinds, FastHull or LegacyHull.
 */
using UnityEngine;
public enum HullType
{
	FastHull,
	LegacyHull
}
