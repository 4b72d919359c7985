/*
 * Tests the mode menu, the level menu and the persistent sound object. Each test builds its scene
 * with Scenes, calls the click handlers directly, and reads the stored Mode, Level and unlockLevel
 * keys along with Application.loadedLevelName. Ad calls are seen as the lines Printed catches, and
 * sound as the BGSound sources' isPlaying. The base constructor loads the empty scene, so a
 * loadedLevelName of "" means that no click changed the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChooseModeTest : EngineTest {
	[Fact]
	public void TimedModeGoesToLevelChoiceWithAClickSoundAndAnAd () {
		BGSound sound = Scenes.PersistentObjects ();
		PlayerPrefs.SetInt ("Flying_Game_Sound", 1);
		ChooseMode menu = Scenes.ModeScene ();
		Step (1);

		menu.TimeModeClick ();
		Assert.Equal (2, PlayerPrefs.GetInt ("Mode"));
		// The chosen mode's button is disabled and the other one enabled, so only one choice shows
		// at a time.
		Assert.True (menu.FreeMode.interactable);
		Assert.False (menu.TimerMode.interactable);
		Assert.True (menu.rightBTAnimation.IsPlaying ("rightArrowAnimation"));
		Assert.True (menu.leftBTAnimation.IsPlaying ("LeftArrowAnimation"));
		// The click sound plays because Flying_Game_Sound was set to 1 beforehand.
		Assert.True (sound.BTSound.isPlaying);

		Assert.Contains ("Ad: interstitial", Printed (menu.NextClick));
		Assert.Equal ("LevelChoose", Application.loadedLevelName);
	}

	[Fact]
	public void NextWaitsForAChoiceFreeModeGoesToLoadingAndBackToSplash () {
		// No "Sound" object here: the clicks go on without their sound.
		ChooseMode menu = Scenes.ModeScene ();
		Step (1);
		menu.NextClick ();
		// Next with no mode chosen changes no scene.
		Assert.Equal ("", Application.loadedLevelName);

		menu.FreeModeClick ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Mode"));
		Assert.False (menu.FreeMode.interactable);
		Assert.True (menu.TimerMode.interactable);
		menu.NextClick ();
		Assert.Equal ("Loading", Application.loadedLevelName);

		Scenes.PersistentObjects ();
		menu = Scenes.ModeScene ();
		Assert.Contains ("Ad: interstitial", Printed (menu.backClick));
		Assert.Equal ("Splash", Application.loadedLevelName);
	}
}

public class ChooseLevelTest : EngineTest {
	[Fact]
	public void FirstRunUnlocksLevelOneWhichIsChosenAndLoaded () {
		ChooseLevel menu = Scenes.LevelScene ();
		Step (1);
		// With no saved progress the level menu stores unlockLevel 1, leaving only the first lock
		// image off.
		Assert.Equal (1, PlayerPrefs.GetInt ("unlockLevel"));
		Assert.False (menu.LockImage [0].enabled);
		Assert.True (menu.LockImage [1].enabled);

		menu.nextClick ();
		Assert.Equal ("", Application.loadedLevelName);
		// Choosing the locked level 2 keeps Next from loading anything.
		menu.LevelClick (2);
		menu.nextClick ();
		Assert.Equal ("", Application.loadedLevelName);
		menu.LevelClick (1);
		Assert.Equal (1, PlayerPrefs.GetInt ("Level"));
		// LevelClick counts from 1 and levelBT from 0, so choosing level 1 disables levelBT[0]
		// only.
		Assert.False (menu.levelBT [0].interactable);
		Assert.True (menu.levelBT.Skip (1).All (b => b.interactable));
		Assert.True (menu.nextAnimation.IsPlaying ("rightArrowAnimation"));
		menu.nextClick ();
		Assert.Equal ("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void LaterRunsKeepProgressAndLockedLevelsAreNotStored () {
		// Only unlockLevel sets the locks: with it at 3 the first three lock images are off and
		// the fourth is on, whatever LevelUnlock holds.
		PlayerPrefs.SetInt ("LevelUnlock", 123);
		PlayerPrefs.SetInt ("unlockLevel", 3);
		ChooseLevel menu = Scenes.LevelScene ();
		Step (1);
		Assert.Equal (3, PlayerPrefs.GetInt ("unlockLevel"));
		Assert.Equal (new[] { false, false, false, true }, menu.LockImage.Take (4).Select (i => i.enabled));

		menu.LevelClick (4);
		// Clicking the locked level 4 stores no Level, which reads back as 0.
		Assert.Equal (0, PlayerPrefs.GetInt ("Level"));
		Assert.True (menu.levelBT [3].interactable);
		menu.LevelClick (3);
		Assert.Equal (3, PlayerPrefs.GetInt ("Level"));
		Assert.False (menu.levelBT [2].interactable);
	}

	[Fact]
	public void PanelsSwapTheirButtonsAndBackGoesToChooseModeAfterAnAd () {
		Scenes.PersistentObjects ();
		ChooseLevel menu = Scenes.LevelScene ();
		Step (1);
		// The right button starts disabled, and each panel click swaps which of the two buttons is
		// enabled.
		Assert.False (menu.RightBT.interactable);
		menu.LeftClick ();
		Assert.True (menu.LeftAnimation.IsPlaying ("Panel1GoAnimation"));
		Assert.False (menu.LeftBT.interactable);
		Assert.True (menu.RightBT.interactable);
		menu.RightClick ();
		Assert.True (menu.RightAnimation.IsPlaying ("Panel2BackAnimation"));
		Assert.True (menu.LeftBT.interactable);
		Assert.False (menu.RightBT.interactable);

		Assert.Contains ("Ad: interstitial", Printed (menu.backClick));
		Assert.Equal ("ChooseMode", Application.loadedLevelName);
	}
}

public class BGSoundTest : EngineTest {
	[Fact]
	public void OneSoundObjectLivesOnAcrossScenes () {
		BGSound sound = Scenes.PersistentObjects ();
		Application.LoadLevel ("Main");
		Assert.Same (sound.gameObject, GameObject.Find ("Sound"));

		BGSound copy = Scenes.PersistentObjects ();
		// A second PersistentObjects call makes a copy whose game object is destroyed, and
		// Instance still points to the first.
		Assert.False (copy.gameObject);
		Assert.Same (sound, BGSound.Instance);
	}

	[Fact]
	public void PlaysOnlyWhileSoundIsSwitchedOn () {
		BGSound sound = Scenes.PersistentObjects ();
		sound.playAreaPlay ();
		sound.CheckPoinPlay ();
		sound.BTEffect ();
		// With Flying_Game_Sound unset, which reads as 0, none of the three sources start.
		Assert.False (sound.playAreaMusic1.isPlaying || sound.CheckPoint.isPlaying || sound.BTSound.isPlaying);

		PlayerPrefs.SetInt ("Flying_Game_Sound", 1);
		sound.playAreaPlay ();
		sound.CheckPoinPlay ();
		sound.BTEffect ();
		Assert.True (sound.playAreaMusic1.isPlaying && sound.CheckPoint.isPlaying && sound.BTSound.isPlaying);
		sound.playAreaStop ();
		Assert.False (sound.playAreaMusic1.isPlaying);
	}
}
