// Stand-in for the Unity engine's Resources: prefabs the host registers, else .txt / .wav files under <output>/Resources/.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Stand-in call (not Unity API): the host hands a prefab (or any asset) to a path.
		public static void Register(string path, Object obj)
		{
			assets[path] = obj;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o;
			if (assets.TryGetValue(path, out o) && systemTypeInstance.IsInstanceOfType(o)) return o;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			o = null;
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
				o = new TextAsset(Path.GetFileName(path), File.ReadAllText(file + ".txt"));
			else if (systemTypeInstance.IsAssignableFrom(typeof(AudioClip)) && File.Exists(file + ".wav"))
				o = new AudioClip(Path.GetFileName(path), WavLength(File.ReadAllBytes(file + ".wav")));
			// The same asset comes back on each load, as in Unity.
			if (o != null && !assets.ContainsKey(path)) assets[path] = o;
			return o;
		}

		public static void UnloadUnusedAssets()
		{
		}

		internal static void Clear()
		{
			assets.Clear();
		}

		// Seconds of sound in a RIFF/WAVE file: data bytes / (sampleRate * channels * bits / 8).
		static float WavLength(byte[] b)
		{
			int channels = 0, rate = 0, bits = 0, data = 0;
			for (int p = 12; p + 8 <= b.Length; )
			{
				string id = System.Text.Encoding.ASCII.GetString(b, p, 4);
				int size = BitConverter.ToInt32(b, p + 4);
				if (id == "fmt ")
				{
					channels = BitConverter.ToInt16(b, p + 10);
					rate = BitConverter.ToInt32(b, p + 12);
					bits = BitConverter.ToInt16(b, p + 22);
				}
				else if (id == "data") data = size;
				p += 8 + size + (size & 1);
			}
			return (float)data / (rate * channels * bits / 8);
		}
	}
}
