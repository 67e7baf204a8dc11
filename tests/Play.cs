using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene of the example's on a fresh engine, as the start does.
public static class Play
{
	public static void Scene(string name)
	{
		EngineHost.Reset();
		Scenes.RegisterAll();
		EngineHost.LoadScene(name);
	}

	public static void NoErrors()
	{
		Assert.Empty(EngineHost.Errors);
	}
}
