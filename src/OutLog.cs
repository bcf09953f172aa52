/*
 * Joins the values with single spaces into one Debug.Log line, trimming the trailing space.
 */
using UnityEngine;

public static class OutLog
{
	public static void Log(object[] values)
	{
		string text = string.Empty;
		foreach (object value in values)
		{
			text += value + " ";
		}
		Debug.Log(text.TrimEnd());
	}
}
