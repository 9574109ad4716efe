// Stand-in of the audio toolkit's AudioItem, AudioSubItem and AudioCategory: what can be played,
// by id, in a category whose volume it follows.
using System.Collections.Generic;

/// <summary>A playable sound by id; no audio clips ship, so it only has a length and a loop mode.</summary>
public class AudioItem
{
	public enum LoopMode
	{
		PlayOnce,
		LoopSubitem,
		LoopSequence,
	}

	public string Name;
	public LoopMode Loop = LoopMode.PlayOnce;
	/// <summary>How many times a LoopSequence plays; 0 loops for ever.</summary>
	public int loopSequenceCount;
	/// <summary>The length of one play in seconds.</summary>
	public float Length = 1f;
	public AudioCategory category;
	public List<AudioSubItem> subItems = new List<AudioSubItem> { new AudioSubItem() };
}

/// <summary>One variant of an item; the toolkit plays one sub-item per play.</summary>
public class AudioSubItem
{
	public int _subItemID;
}

/// <summary>A group of items sharing a volume ("SFX", "Music").</summary>
public class AudioCategory
{
	public string Name;
	public float Volume = 1f;
	public readonly Dictionary<string, AudioItem> AudioItems = new Dictionary<string, AudioItem>();
}
