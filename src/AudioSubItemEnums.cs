using UnityEngine;

public enum AudioSubItemType
{
	// Represents the type of an audio source sub-item.
	// Has either a clip which can be played or recursive AudioItem which points to another AudioSource
	Clip = 0,	// The items contains an audio clip
	Item = 1	// The item points to another audio source.
}

public enum AudioPickSubItemMode
{
	// Represents the method an audio source uses to select which sub-item to play
	Disabled,				// Plays nothing and has no further behavior.
	Random,					// Plays a random audio source from its list, including the last one played.
	RandomNotSameTwice,		// Picks a random source, but ensures it is never played twice in a row.
	Sequence,				// Plays each of the sub-items in sequence from start to finish
	SequenceWithRandomStart,// Picks a random item then acts as if it were 'Sequence'
	AllSimultaneously,
	TwoSimultaneously,
	StartLoopSequenceWithFirst
}
