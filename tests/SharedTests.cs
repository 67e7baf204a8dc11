using UnityEngine;
using Xunit;

public class SharedTests
{
	[Fact]
	public void SoundPlayerRoundRobinReturnsLength()
	{
		Play.Scene("Locale");
		GeneralSoundPlayer gsp = new GameObject("Player").AddComponent<GeneralSoundPlayer>();
		EngineHost.Step();
		AudioClip clip = Localizer.GetSound("pippi1");
		for (int i = 0; i < 5; i++)
			Assert.Equal(clip.length, gsp.Play(clip));
		AudioSource[] sources = gsp.GetComponents<AudioSource>();
		Assert.Equal(4, sources.Length);
		Assert.All(sources, s => Assert.True(s.isPlaying));
		Play.NoErrors();
	}
}
