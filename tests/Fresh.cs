using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's player as a new process would: the static state of the game and of the stand-ins goes back
// to what it was when the assembly loaded
static class Fresh
{
	/// <summary>
	/// Each settable static field, paired with its value at load. The reset changes shared statics,
	/// so the tests run one at a time, as the assembly attribute requires.
	/// </summary>
	static readonly List<(FieldInfo field, object value)> initial = new List<(FieldInfo, object)>();

	[ModuleInitializer]
	internal static void Snapshot()
	{
		// Covers the game's assembly and the one that defines GameObject.
		foreach (Assembly assembly in new[] { typeof(LoopHandler).Assembly, typeof(GameObject).Assembly })
			foreach (Type type in assembly.GetTypes())
				if (!type.IsGenericTypeDefinition && !type.Name.Contains('<'))
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!field.IsLiteral && !field.IsInitOnly) initial.Add((field, Copy(field.GetValue(null))));
	}

	/// <summary>
	/// Arrays and collections are copied, so a test that changes one never changes the snapshot.
	/// Any other object is shared as it is.
	/// </summary>
	static object Copy(object value) =>
		value is Array array ? array.Clone() : value is ICollection ? Activator.CreateInstance(value.GetType(), value) : value;

	public static Player Start(string platform, string prefsPath = null)
	{
		// Copies again on every start, so each test gets its own arrays and collections.
		foreach (var (field, value) in initial) field.SetValue(null, Copy(value));
		return new Player(platform, prefsPath ?? Path.GetTempFileName(), 1);
	}

	// Runs a script of host events and returns what the player printed
	public static string Run(this Player player, params string[] lines)
	{
		string output = "";
		// The lines run in order, and their outputs are joined into one string.
		foreach (string line in lines) output += player.Run(line);
		return output;
	}
}
