// What `look` tells of the sound: the last clip played once (the music is the screen's own line).
using System.Collections.Generic;
using UnityEngine;

public static class Effects
{
	// "sound:" the last clip each source played once since the last look
	public static string Look()
	{
		var sounds = new List<string>();
		foreach (GameObject go in Host.SceneObjects)
			if (go.activeInHierarchy && go.GetComponent<AudioSource>() is AudioSource a && a.lastOneShot != null) { sounds.Add(a.lastOneShot.name); a.lastOneShot = null; }
		return "sound: " + (sounds.Count > 0 ? string.Join(" ", sounds) : "none") + "\n";
	}
}
