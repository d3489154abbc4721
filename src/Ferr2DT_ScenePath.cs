using UnityEngine;

public interface Ferr2D_IPath {
	// Represents an interface for all Ferr2D tools that can recreate a terrain.
	void	RecreatePath	();
}

//////////////////////////////////////////////////////////////////////////////////
// RELATED ENUMERATORS																//
//////////////////////////////////////////////////////////////////////////////////
// Not all of these are necessary to make functional tools, or affect the whole program,
// but can still be useful in the inspector.

public enum Ferr2DT_TerrainDirection
{
	// Represents a side of a 4-sided shape. Mostly used by the terrain.
	Top,			// Top side.
	Left,			// Left side.
	Right,			// Right side.
	Bottom,			// Bottom side.
}

public enum Ferr2DT_FillMode
{
	// This is the culling mode for the mesh of a terrain.
	
	Closed,			// The mesh closes around the path.
	Skirt,			// The mesh has edges extending down from the mesh.
	None,			// The mesh has no extra edges at all.
	InvertedClosed,	// The mesh closes around the path, and applies its inside-outside transform.
}

public enum Ferr2D_LoopMode
{
	// Sets how a repeated animation acts.
	Stop,		// Stops playing when the animation ends.
	Loop,		// When the animation reaches the end, it resets to the beginning.
	Next,		// When the animation is complete, it plays the next animation in the animation set.
}

public enum CollisionGroupDef
{
	// What type of physics layers to use for the terrain or rope.
	None,			// Do not used defined collision layers.
	PresetFile,		// Use collision layers located within a file.
	Manually,		// Use collision layers input within the editor.
}

public enum FSShapePointInput
{
	// The points of a path are defined either through an array of V3s or through a list of transforms.
	Vector2List,	// Use a list of Vector2 points.
	Transform,		// Use a list of Transform points.
}
