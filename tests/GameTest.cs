// Each test starts the game anew: the engine stand-in is reset (objects, prefabs, PlayerPrefs, time)
// and every static field of the game's own types goes back to its first value.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	static Dictionary<FieldInfo, object> firstValues;

	protected GameTest()
	{
		PlayerPrefs.File = null;
		Restart();
	}

	/// <summary>A new start of the game: the engine and the game's statics as at first, PlayerPrefs read back from their file if one is named.</summary>
	protected static void Restart()
	{
		Player.Reset();
		if (firstValues == null) firstValues = StaticFields().ToDictionary(f => f, f => f.GetValue(null));
		foreach (var pair in firstValues)
		{
			object value = pair.Value;
			if (value != null && !(value is string) && !value.GetType().IsValueType) value = Activator.CreateInstance(value.GetType(), true);
			pair.Key.SetValue(null, value);
		}
		PlayerPrefs.Load();
	}

	static IEnumerable<FieldInfo> StaticFields()
	{
		foreach (Type type in typeof(StartPanel).Assembly.GetTypes())
		{
			if (type.Namespace != null || type.IsGenericTypeDefinition || type.Name.Contains("<")) continue;
			RuntimeHelpers.RunClassConstructor(type.TypeHandle);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsLiteral && !f.IsInitOnly && !f.Name.StartsWith("<>")) yield return f;
			}
		}
	}
}
