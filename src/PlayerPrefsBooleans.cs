/*
 * Stores booleans in PlayerPrefs as the integers 1 and 0. Reading treats only 1 as true, and the
 * two-argument overload returns its default when the key is absent.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerPrefsBooleans : MonoBehaviour
{
	// Methods
	
	public static void SetBool(String name, bool value)
	{
		PlayerPrefs.SetInt(name, !value ? 0 : 1);
	}
	
	public static bool GetBool(String name)
	{
		return PlayerPrefs.GetInt(name) == 1 ? true : false;
	}
	
	public static bool GetBool(String name, bool defaultValue)
	{
		return PlayerPrefs.HasKey(name) ? GetBool(name) : defaultValue;
	}
}
