using UnityEngine;
using System;

/// <summary>
/// Game-wide settings and the little state kept between scenes.
/// </summary>
public static class Settings
{
	public static Language language = Language.sv;

	public static string nextLevel = "";
	public static string previousLevel = "";

	public static bool transitionInProgress;

	// One second of fade; the code names no length.
	public static float fadeOutTime = 1f;

	static string lastVisitedRoom = "";

	public static string GetLastVisitedRoom()
	{
		return lastVisitedRoom;
	}

	public static void SetLastVisitedRoom(string room)
	{
		lastVisitedRoom = room;
	}

	/// <summary>
	/// Rooms are the scenes whose names start with "Room", e.g. Room8_Attic2.
	/// </summary>
	public static bool CurrentLevelIsRoom()
	{
		return Application.loadedLevelName.StartsWith("Room");
	}

	/// <summary>
	/// Christmas Eve, 24 December, the day Christmas is kept in Sweden.
	/// </summary>
	public static bool IsChristmasDay()
	{
		return DateTime.Today.Month == 12 && DateTime.Today.Day == 24;
	}

	// The code names no birthday; 1 June is taken as the day.
	public static bool IsBirthday()
	{
		return DateTime.Today.Month == 6 && DateTime.Today.Day == 1;
	}
}
