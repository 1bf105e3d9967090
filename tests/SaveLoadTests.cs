/*
 * Reads level 3's five values and AdsFree through SaveLoadManager, expecting defaults before
 * saving and the saved values after.
 */
using Xunit;

public class SaveLoadTests : SceneTest {

	static object[] Level(int index)
	{
		SaveLoadManager s = SaveLoadManager.instance;
		return new object[] { s.GetIsLevelLocked(index), s.GetIsLevelComplete(index), s.GetYourScore(index), s.GetYourScoreRaw(index), s.GetWorldScoreRaw(index) };
	}

	// the six settings are kept as the settings handlers save them (MenuTests)
	[Fact]
	public void LevelValuesAndAdsFreeReadBackWithTheirDefaultsBefore()
	{
		Program.LoadScene();
		SaveLoadManager s = SaveLoadManager.instance;
		// Before saving: locked 1, complete 0, a placeholder score text and zero raw scores.
		Assert.Equal(new object[] { 1, 0, "never completed <<testing>>", 0f, 0f }, Level(3));
		Assert.Equal(1, s.GetAdsFree());
		s.SaveIsLevelLocked(3, 0);
		s.SaveIsLevelComplete(3, 1);
		s.SaveYourScore(3, "01:05.25");
		s.SaveYourScoreRaw(3, 65.25f);
		s.SaveWorldScoreRaw(3, 60.5f);
		s.SaveAdsFree(0);
		Assert.Equal(new object[] { 0, 1, "01:05.25", 65.25f, 60.5f }, Level(3));
		// Saving level 3 leaves level 4 at its locked default.
		Assert.Equal(1, s.GetIsLevelLocked(4));
		Assert.Equal(0, s.GetAdsFree());
	}
}
