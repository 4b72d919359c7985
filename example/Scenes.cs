/*
 * Builds each scene the round passes through, and the level prefabs, then hands the scripts back
 * so the host can click and step them. Make creates every object here. Adding a script to an
 * active object runs its Awake at once, before any public field below is wired. Start waits for
 * the host's next PlayerLoop.Step, and by then every field set here is in place. The level prefabs
 * are served from Resources rather than found in the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the objects each scene file would hold, with the scripts' public fields
/// wired as the inspector would.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The parent is set before the component goes on, so whether Awake runs at once depends on the
	/// whole parent chain being active.
	/// </summary>
	static T Make<T> (string name, Transform parent = null) where T : Component, new() {
		GameObject g = new GameObject (name);
		g.transform.parent = parent;
		return g.AddComponent<T> ();
	}

	/// <summary>
	/// Names are numbered from 1, so Many&lt;RawImage&gt; ("Lock", 20) gives Lock1 to Lock20, all
	/// at the scene root.
	/// </summary>
	static T[] Many<T> (string name, int count) where T : Component, new() {
		return Enumerable.Range (1, count).Select (i => Make<T> (name + i)).ToArray ();
	}

	/// <summary>"Sound" keeps itself through BGSound; "Add" is kept as the ad script would keep itself.</summary>
	public static BGSound PersistentObjects () {
		BGSound sound = Make<BGSound> ("Sound");
		sound.playAreaMusic1 = sound.gameObject.AddComponent<AudioSource> ();
		sound.BTSound = sound.gameObject.AddComponent<AudioSource> ();
		sound.CheckPoint = sound.gameObject.AddComponent<AudioSource> ();
		Object.DontDestroyOnLoad (Make<GoogleMobileAdsDemoScript> ("Add"));
		return sound;
	}

	public static ChooseMode ModeScene () {
		ChooseMode menu = Make<ChooseMode> ("ChooseMode");
		menu.FreeMode = Make<Button> ("FreeMode");
		menu.TimerMode = Make<Button> ("TimerMode");
		menu.rightBTAnimation = Make<Animation> ("RightArrow");
		menu.leftBTAnimation = Make<Animation> ("LeftArrow");
		return menu;
	}

	public static ChooseLevel LevelScene () {
		ChooseLevel menu = Make<ChooseLevel> ("LevelChoose");
		// There are twenty locks and twenty level buttons, one for each of Level1 to Level20;
		// index 0 holds Lock1 and Level1.
		menu.LockImage = Many<RawImage> ("Lock", 20);
		menu.levelBT = Many<Button> ("Level", 20);
		menu.backAnimation = Make<Animation> ("BackArrow");
		menu.nextAnimation = Make<Animation> ("NextArrow");
		menu.LeftAnimation = Make<Animation> ("Panel1");
		menu.RightAnimation = Make<Animation> ("Panel2");
		menu.LeftBT = Make<Button> ("Left");
		menu.RightBT = Make<Button> ("Right");
		return menu;
	}

	public static PlayArea MainScene () {
		// Program's Step looks this object up by the name "Main Camera" to read PlayArea, so the
		// name must stay as it is.
		GameObject cam = new GameObject ("Main Camera");
		cam.AddComponent<Camera> ();
		PlayArea area = cam.AddComponent<PlayArea> ();
		CamHandle chase = cam.AddComponent<CamHandle> ();

		// The order of these names decides which canvas and clip each PlayArea field gets below;
		// only the first canvas starts enabled.
		Canvas[] screens = new[] { "PlayArea", "Pause", "Complete", "TimesUp", "Crash" }
			.Select (name => Make<Canvas> (name + "Canvas")).ToArray ();
		Animation[] clips = screens.Select (s => s.gameObject.AddComponent<Animation> ()).ToArray ();
		foreach (Canvas s in screens.Skip (1))
			s.enabled = false;
		area.PlayAreaCan = screens [0];
		area.PauseCan = screens [1];
		area.CompleteCan = screens [2];
		area.TimesUpCan = screens [3];
		area.CrashCan = screens [4];
		area.playAreaAnimation = clips [0];
		area.PauseAnimation = clips [1];
		area.CompleteAnimation = clips [2];
		area.timeUpAnimation = clips [3];
		area.CrashAnimation = clips [4];
		area.timeText = Make<Text> ("Time");
		// The stars start with no sprite; Program counts a star as earned once its sprite is set.
		Image[] stars = Many<Image> ("Star", 3);
		area.Star1 = stars [0];
		area.star2 = stars [1];
		area.star3 = stars [2];
		area.s1 = new Sprite ();
		area.s2 = new Sprite ();
		area.s3 = new Sprite ();
		area.coinMesh = Enumerable.Range (0, 5).Select (i => new Mesh ()).ToArray ();

		GameObject joystick = new GameObject ("Joystick");
		Transform knob = new GameObject ("Knob").transform;
		knob.parent = joystick.transform;
		RawImage plane = Make<RawImage> ("PlaneButton");
		Texture green = new Texture (), red = new Texture ();
		GameObject arrow = new GameObject ("Arrow");
		Make<LookAtArrow> ("Arow_1", arrow.transform);
		Transform[] cars = new Transform [3];
		for (int i = 0; i < 3; i++) {
			// The three cars start inactive, so FindWithTag ("Player") finds none of them, and
			// their scripts' Awake waits, until one is switched on.
			GameObject car = new GameObject ("Limo_" + (i + 1)) { tag = "Player" };
			car.SetActive (false);
			car.AddComponent<Rigidbody> ();
			car.AddComponent<Animation> () ["Take 001"].speed = 1;
			car.AddComponent<RCCCarControllerV2> ();
			DriveMe drive = car.AddComponent<DriveMe> ();
			drive.booster = new[] { Make<ParticleSystem> ("Booster", car.transform) };
			drive.Smoke = new[] { Make<ParticleSystem> ("Smoke", car.transform) };
			drive.planeimg = plane;
			drive.planegreen = green;
			drive.planered = red;
			drive.JoyObject = knob;
			drive.joystick = joystick;
			drive.goArrow = arrow;
			drive.CamObject = cam;
			cars [i] = car.transform;
		}
		chase.c2 = cars [0];
		chase.c3 = cars [1];
		chase.c4 = cars [2];
		// There are twenty start poses, one for each level index; index 5 sits at (500, 0, 0)
		// facing yaw 90.
		chase.levelCarPosition = Enumerable.Range (0, 20).Select (i => new Vector3 (i * 100, 0, 0)).ToArray ();
		chase.levelCarRotation = Enumerable.Range (0, 20).Select (i => new Vector3 (0, i * 18, 0)).ToArray ();
		return area;
	}

	/// <summary>Level1 to Level20 share one layout: three checkpoints ahead of the start and two coins.</summary>
	public static void RegisterLevels () {
		// Register unlists each prefab, so LoadLevel never destroys it and neither Find nor
		// FindWithTag sees it.
		for (int n = 1; n <= 20; n++)
			Resources.Register ("Level" + n, Level ("Level" + n, 3));
		Resources.Register ("FreeModeLevel", Level ("FreeModeLevel", 0));
	}

	static GameObject Level (string name, int checkpoints) {
		GameObject level = new GameObject (name);
		Transform points = new GameObject ("CheckPoints") { tag = "LevelCheckPoint" }.transform;
		points.parent = level.transform;
		for (int i = 1; i <= checkpoints; i++)
			Make<Collider> ("pound", points).transform.localPosition = new Vector3 (0, 0, 50 * i);
		for (int i = 1; i <= 2; i++)
			Make<MeshFilter> ("Coin", level.transform).gameObject.tag = "Mesh";
		return level;
	}
}
