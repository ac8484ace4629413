using UnityEngine;
using UnityEngine.Events;

//! \addtogroup level
/*! @{
*/

/**
 * A class which handles loading and destroying level scenes and their game logic.
 * It should be added to the persitent object which is created on the game startup, since it uses DontDestroyOnLoad
 * so it can be used between multiple scenes.
 * A game call be started as a toplevel call to LevelLoader, which shows a loading screen while the level is loading.
 * When the level is loaded, it shows this level immediately, or after a call of StartLevel depending on the startLoadedLevelAutomatically settings.
 */ 
public class LevelLoader : MonoBehaviour {
	
	string sceneToLoad;
	bool loadingLevel;
	bool levelLoaded;

	AsyncOperation async;

	/// <summary>
	/// If true the loader will show the level immediately after loading. Otherwise the StartLevel method has to be called.
	/// </summary>
	[Tooltip ("If true the loader will show the level immediately after loading. Otherwise the StartLevel method has to be called.")]
	public bool startLoadedLevelAutomatically = false;

	public UnityEvent OnLevelStart;
	public UnityEvent OnLevelEnd;
	public UnityEvent OnLevelLoad;
	public UnityEvent OnLevelFinishLoad;

	/// <summary>
	/// Stores a currently spawned level main gameobject which is used to recieve various events like ClearLevel etc. and activate the level gameplay.
	/// </summary>
	Level currentLevel;

	/// <summary>
	/// Gets or sets the current level.
	/// </summary>
	/// <value>The current level.</value>
	public Level CurrentLevel {
		get { return currentLevel; }
		set { currentLevel = value; }
	}

	/// <summary>
	/// Ends the level and removes the level gameobject if exists.
	/// </summary>
	public void EndLevel() {

		// With no registered level there is nothing to end, and OnLevelEnd does not fire.
		if (currentLevel == null) return;

		OnLevelEnd.SafeInvoke();

		Destroy(currentLevel.gameObject);

		currentLevel = null;

		// StartLevel refuses to run until another load completes.
		levelLoaded = false;
	}

	/// <summary>
	/// Sets the scene to load.
	/// </summary>
	/// <param name="sceneName">Scene.</param>
	public void SetSceneToLoad (string sceneName) {
		sceneToLoad = sceneName;
	}

	/// <summary>
	/// Loads the level. Starts the loading overlay and the GUI level loading screen.
	/// </summary>
	public void LoadLevel () {

		OnLevelLoad.SafeInvoke();

		VR_GameSystem.Inst.Gui.loadingScreen.Show (true);
		// sceneToLoad must be set through SetSceneToLoad before this call.
		async = Application.LoadLevelAsync (sceneToLoad);
		// From here on, Update polls the async operation each frame.
		loadingLevel = true;

	}

	/// <summary>
	/// Loads the level. Shows the level, hides the loading overlay and removes the level loading screen.
	/// </summary>
	public void StartLevel () {

		// This relies on the loaded scene's Level having registered itself in Level.Start, so
		// currentLevel is set.
		if (levelLoaded) {
			VR_GameSystem.Inst.Gui.loadingScreen.Show(false);
			VR_GameSystem.Inst.Gui.MenuGUI.SetActive (false);
			currentLevel.ActivateLevel ();
			OnLevelStart.SafeInvoke();
		}
		else Debug.LogError ("[LevelLoader] Tried to start the level when it was not loaded yet!", this);
		
	}

	void Update () {
		//Load the level if it has been requeted and update the loading screen progress
		if (loadingLevel) {
			if (!async.isDone) {
				VR_GameSystem.Inst.Gui.loadingScreen.UpdateProgress (async.progress);
				return;
			}

			// The bar is forced to full because the last reported progress may be below 1.
			VR_GameSystem.Inst.Gui.loadingScreen.UpdateProgress (1.0f);

			// The flags are set before the event, so listeners calling StartLevel see the level as
			// loaded.
			levelLoaded = true;
			loadingLevel = false;

			OnLevelFinishLoad.SafeInvoke();


			// Otherwise the level stays inactive until StartLevel is called.
			if (startLoadedLevelAutomatically) StartLevel ();
			
		}
	}
}

/*! @} End of Doxygen Groups*/
