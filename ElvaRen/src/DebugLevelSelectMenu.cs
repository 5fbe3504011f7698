using UnityEngine;

public class DebugLevelSelectMenu : MonoBehaviour {
		
	static DebugLevelSelectMenu _instance;
	public static DebugLevelSelectMenu Instance {
		get {
			// Lazily creates the singleton on first access; Awake on the new component sets
			// _instance before Create returns.
			if (_instance != null) return _instance;
			Create();
			return _instance;
		}
	}
	public static void Create() {
		// Guards against a second instance when Create is called directly.
		if(_instance) return; // do not create a 2nd singleton instance

		// create container gameObj.
		GameObject gameObj = new GameObject();
		// add class
		gameObj.AddComponent<DebugLevelSelectMenu>();
		// name the new gameObj.
		gameObj.name = "_DebugLevelSelectMenu";
		
		OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObj);
	}
	

   	void Awake(){
       _instance = this;
   	}


}
