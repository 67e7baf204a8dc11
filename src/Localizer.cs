using UnityEngine;
using System;

public class Localizer
{
	public Localizer()
	{
	}
	
	public static string source = null;
	
	public static string GetString(string _key)
	{
		source = GetSource();
		return FindString(_key);
	}
	
	public static string GetSource()
	{

		// Loads Resources/Localization/<language>/Text/text for the language in Settings.language.
		TextAsset asset = (TextAsset)Resources.Load("Localization/" + Settings.language + "/Text/text", typeof(TextAsset));
		return asset.text;
	}
	
	public static string FindString(string _key)
	{
		string start =  "<"+_key+">";
		string stop = "</"+_key+">";
		
		int start_index = source.IndexOf(start);
		int stop_index = source.IndexOf(stop);
		
		// Returns the text between <key> and </key>, e.g. source "<a>Hi</a>" and key "a" give
		// "Hi". Only the first occurrence of each tag is used; a key without both tags gives null.
		if (start_index < 0 || stop_index < 0)
			return null;
		return source.Substring(start_index+start.Length, stop_index - (start_index+start.Length) );
	}
	
	public static AudioClip GetSound(string _key)
	{
		// Clips live under Resources/Localization/<language>/Sounds/<key>; a missing clip is
		// logged and null is returned.
		AudioClip clip = (AudioClip)Resources.Load("Localization/" + Settings.language + "/Sounds/" + _key);
		
		if(clip==null)
		{
			Debug.LogError("Localizer.GetSound(): SoundFile is NULL! key: "+_key);
		}
		
		return clip;
		
	}
	
	public static Texture GetTexture(string key)
	{
		Texture texture = (Texture)Resources.Load("Localization/" + Settings.language + "/Textures/" + key);
		
		if(texture == null)
			Debug.LogError("Localizer.GetTexture(): couldn't load texture " + key);
		
		return texture;
	}
}
