/*
 * Serializable surface kinds, numbered from 0 for Rock to 10 for Character.
 */
using System;

[Serializable]
public enum SurfaceTypeId
{
	Rock,
	Gravel,
	Grass,
	Wood,
	Metal,
	Water,
	Glass,
	Dirt,
	Universal,
	MetalNoDecal,
	Character,
};
