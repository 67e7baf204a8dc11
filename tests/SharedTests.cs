/*
 * Checks boot, localisation and the shared sound player on EngineHost. Boot chooses its path by
 * platform and external storage, Localizer serves a language's text and sounds, and
 * GeneralSoundPlayer reuses a fixed set of audio sources. Lines collects the engine's output so
 * tests can assert on logged messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SharedTests
{
	static List<string> Lines()
	{
		List<string> lines = new List<string>();
		EngineHost.Output += lines.Add;
		return lines;
	}

	[Fact]
	public void BootInTheEditorLoadsLogoScreen()
	{
		Play.Scene("Boot");
		EngineHost.Step();
		Assert.Equal("LogoScreen", Application.loadedLevelName);
	}

	[Fact]
	public void BootOnAndroidFetchesMissingObbAndWaitsForResources()
	{
		// An empty temp folder acts as external storage, so the obb is missing and must be
		// fetched.
		string storage = Path.Combine(Path.GetTempPath(), "boot-test-" + Guid.NewGuid());
		Directory.CreateDirectory(storage);
		Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", storage);
		List<string> lines = Lines();
		try
		{
			Play.Scene("Locale");
			// The platform is switched to Android before Boot loads, so boot takes the Android
			// path.
			EngineHost.Platform = RuntimePlatform.Android;
			EngineHost.LoadScene("Boot");
			EngineHost.Run(2);
			Assert.Contains("Fetching obb", lines);
			Assert.Contains("DownloadingGame", lines);
			Assert.Equal("Boot", Application.loadedLevelName);
		}
		finally
		{
			// Clears the variable and deletes the folder even when an assertion failed.
			Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", null);
			Directory.Delete(storage, true);
		}
	}

	[Fact]
	public void BootOnAndroidWithoutStorageSaysSo()
	{
		Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", null);
		List<string> lines = Lines();
		Play.Scene("Locale");
		EngineHost.Platform = RuntimePlatform.Android;
		EngineHost.LoadScene("Boot");
		EngineHost.Run(1);
		Assert.Contains("External storage is not available!", lines);
		Assert.Equal("Boot", Application.loadedLevelName);
	}

	[Fact]
	public void LocalizerReadsTextAndSoundsOfTheLanguage()
	{
		Play.Scene("Locale");
		EngineHost.Step();
		Assert.Contains("sound pippi1", EngineHost.Played);
		Assert.Equal("Hej!", Localizer.GetString("lol"));
		// A missing text key gives null with no error, while a missing sound key logs exactly one.
		Assert.Null(Localizer.GetString("no_such_key"));
		Play.NoErrors();
		Assert.Null(Localizer.GetSound("no_such_key"));
		Assert.Single(EngineHost.Errors);
	}

	[Fact]
	public void SoundPlayerRoundRobinReturnsLength()
	{
		Play.Scene("Locale");
		GeneralSoundPlayer gsp = new GameObject("Player").AddComponent<GeneralSoundPlayer>();
		EngineHost.Step();
		AudioClip[] clips = new AudioClip[5];
		for (int i = 0; i < 5; i++)
		{
			// Clip i lasts i + 1 seconds (8000 × (i + 1) samples at 8000 Hz), and Play returns
			// that length.
			clips[i] = AudioClip.Create("clip" + i, 8000 * (i + 1), 1, 8000, false, false);
			Assert.Equal(i + 1f, gsp.Play(clips[i]));
		}
		AudioSource[] sources = gsp.GetComponents<AudioSource>();
		// There are only four sources: the fifth clip took the first source, so sources are reused
		// in turn once all four are in use.
		Assert.Equal(new[] { "clip4", "clip1", "clip2", "clip3" }, Array.ConvertAll(sources, s => s.clip.name));
		Assert.All(sources, s => Assert.True(s.isPlaying));
		Play.NoErrors();
	}
}
