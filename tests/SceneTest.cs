using UnityEngine;
using Xunit;

// The scripts keep static singletons: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, cleared PlayerPrefs and an ads service that isn't up.
/// </summary>
public abstract class SceneTest {

	protected SceneTest()
	{
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		adscallers.isInitialized = false;
		adscallers.readyZone = null;
		adscallers.shownZone = null;
	}
}
