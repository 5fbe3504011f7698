/*
 * Keeps a persistent registry of named UI panels and the UI cameras, and converts positions
 * between the gameplay camera, screen and UI space. Panels enter the name-keyed dictionary through
 * RegisterPanel, and Awake can first build the whole UI from Resources through LoadAllPanels.
 * OpenPanel, ClosePanel and TogglePanel look panels up by name and keep a separate list of open
 * ones, which CloseAllPanels empties. Cameras missing from the serialized fields are looked up by
 * tag every frame until found, and the static helpers read them through Instance, so those helpers
 * need the singleton and its input camera in place.
 */
using System;
using System.Collections.Generic;
using ElvaRen.Framework;
using UnityEngine;

public class UIController : MonoRSCSingleton<UIController, UIController.Creator>, IUnitySerializable
{
	/// <summary>
	/// Reference to the active item panel prefab
	/// </summary>
	[SerializeField]
	protected GameObject itemPanelPrefab;

	public GameObject ItemPanelPrefab
	{
		get { return itemPanelPrefab; }
	}

	/// <summary>
	/// Input camera, used by manager to calc touch direction and that kind of stuff
	/// </summary>
	[SerializeField]
	protected UICamera uiInputCamera;
	[SerializeField]
	protected UICamera uiCamera;
	[SerializeField]
	protected UICamera uiCameraFront;

	#region Load Panels
	/// <summary>
	/// Flag that determines whether all panels should be loaded on creation
	/// </summary>
	public bool loadAllPanelsOnCreate;
	/// <summary>
	/// Set to true at the end of every Awake, whether or not loadAllPanelsOnCreate caused anything
	/// to load.
	/// </summary>
	public static bool AllPanelsLoaded = false;

	private int frameCounter;

	/// <summary>
	/// Stores all panels that are referenced by name
	/// </summary>
	private readonly Dictionary<string, UICachedPanel> panels = new Dictionary<string, UICachedPanel>();

	/// <summary>
	/// Stores all open panels, so we can close them when we switch levels
	/// </summary>
	private readonly List<UICachedPanel> openPanels = new List<UICachedPanel>();
	#endregion

	protected override void Awake()
	{
		base.Awake();
		
		OrganizeSceneHierachy.MoveToPermanentUIFolder(gameObject);

		// fix layers
		gameObject.transform.parent.gameObject.layer = 31;

		if (loadAllPanelsOnCreate)
		{
			LoadAllPanels();
		}
		AllPanelsLoaded = true;
	}

	public Dictionary<string, UICachedPanel> Panels
	{
		get { return panels; }
	}

	/// <summary>
	/// Polls each null camera field by tag once per frame until a tagged object is found, which
	/// covers cameras that appear after this controller is created.
	/// </summary>
	private void Update()
	{
		if (uiInputCamera == null)
		{
			GameObject findGO = GameObject.FindGameObjectWithTag("UIInputCamera");
			if (findGO != null)
			{
				uiInputCamera = findGO.GetComponent<UICamera>();
			}
		}


		if (uiCamera == null)
		{
			GameObject findGO = GameObject.FindGameObjectWithTag("UIRenderCamera");
			if (findGO != null)
			{
				uiCamera = findGO.GetComponent<UICamera>();
			}
		}


		if (uiCameraFront == null)
		{
			GameObject findGO = GameObject.FindGameObjectWithTag("UIRenderCameraFront");
			if (findGO != null)
			{
				uiCameraFront = findGO.GetComponent<UICamera>();
			}
		}

		frameCounter++;
	}
	
	/// <summary>
	/// Casts from the input camera over the full depth between its clip planes (far 100 and near
	/// 0.3 give 99.7) and tests against the layers of both the input and front cameras combined; a
	/// missing front camera adds no layers.
	/// </summary>
	public static bool CheckForInterfaceHit(Vector2 screenPosition)
	{
		if (UIController.Instance.uiInputCamera != null)
		{
			Ray ray = UIController.Instance.uiInputCamera.camera.ScreenPointToRay(screenPosition);
			float rayDistance = UIController.Instance.uiInputCamera.camera.farClipPlane - UIController.Instance.uiInputCamera.camera.nearClipPlane;
			if (Physics.Raycast(ray, rayDistance, UIController.Instance.uiInputCamera.camera.cullingMask | (UIController.Instance.uiCameraFront != null ? UIController.Instance.uiCameraFront.camera.cullingMask : 0)))
			{
				return true;
			}
		}
		return false;
	}

	public static bool CheckForInterfaceHitGUIFront(Vector2 screenPosition)
	{
		if (UIController.Instance.uiCameraFront != null)
		{
			Ray ray = UIController.Instance.uiCameraFront.camera.ScreenPointToRay(screenPosition);
			float rayDistance = UIController.Instance.uiCameraFront.camera.farClipPlane - UIController.Instance.uiCameraFront.camera.nearClipPlane;
			if (Physics.Raycast(ray, rayDistance, UIController.Instance.uiCameraFront.camera.cullingMask))
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Goes through viewport space: the gameplay point becomes main-camera viewport coordinates,
	/// then the UI input camera turns them back into a world point at the requested depth.
	/// </summary>
	public static Vector3 GameplayWorldToUIWorld(Vector3 worldPos, float uiDepth, Vector2 viewportPosOffset)
	{
		Vector3 uiViewportPos = GameplayWorldToViewport(worldPos, uiDepth, viewportPosOffset);
		Vector3 result = UIController.Instance.uiInputCamera.camera.ViewportToWorldPoint(uiViewportPos);

		return result;
	}

	/// <summary>
	/// The offset is added in viewport units and z is replaced by uiDepth, so viewport (0.5, 0.5)
	/// with offset (0.1, 0) and depth 10 gives (0.6, 0.5, 10).
	/// </summary>
	public static Vector3 GameplayWorldToViewport(Vector3 worldPos, float uiDepth, Vector2 viewportPosOffset)
	{
		Vector3 screenPos = Camera.main.WorldToViewportPoint(worldPos);

		Vector3 result = new Vector3(screenPos.x + viewportPosOffset.x, screenPos.y + viewportPosOffset.y, uiDepth);

		return result;
	}

	public static Vector3 ScreenToUIWorld(Vector3 screenPos)
	{
		return UIController.Instance.uiInputCamera.camera.ScreenToWorldPoint(screenPos);
	}

	public static Vector3 UIWorldToScreen(Vector3 uiWorldPosition)
	{
		return UIController.Instance.uiInputCamera.camera.WorldToScreenPoint(uiWorldPosition);
	}

	public static Vector3 ViewportToUIWorld(Vector3 viewportPos)
	{
		return UIController.Instance.uiInputCamera.camera.ViewportToWorldPoint(viewportPos);
	}

	public UICachedPanel OpenPanel(string name)
	{
		return OpenPanel(name, null);
	}

	public UICachedPanel OpenPanel(UICachedPanel panel)
	{
		// Looks the panel up again by its name, so a panel that was never registered gives null
		// and an error log.
		return OpenPanel(panel.name, null);
	}

	/// <summary>
	/// Returns null, after logging, when the name is missing or its stored value has been
	/// destroyed; otherwise it opens the panel with the close callback and records it as open.
	/// </summary>
	public UICachedPanel OpenPanel(string name, Action onClosing)
	{
		UICachedPanel p;

		if (!panels.TryGetValue(name, out p))
		{
			// Panel not found
			Debug.LogError("OpenPanel: Panel not found: " + name);
			return null;
		}
		if (p == null)
		{
			Debug.LogError("Panel was null!!! " + name);
			return null;
		}

		p.Open(onClosing);

		PanelOpened(p);

		return p;
	}

	public void PanelOpened(UICachedPanel panel)
	{
		if (!openPanels.Contains(panel))
		{
			openPanels.Add(panel);
		}
	}

	public void ClosePanel(string name)
	{
		UICachedPanel p;

		if (!panels.TryGetValue(name, out p))
		{
			Debug.LogError("Cannot close panel with name '" + name + "', since it does not exist");
			return;
		}

		p.Close();

		// Runs even when the panel was not in the open list.
		openPanels.RemoveSwapLast(p);
	}

	/// <summary>
	/// Drops a panel from the open list without calling Close on it.
	/// </summary>
	public void PanelClosed(UICachedPanel panel)
	{
		openPanels.RemoveSwapLast(panel);
	}

	public void ClosePanel(UICachedPanel panel)
	{
		ClosePanel(panel.name);
	}

	public void TogglePanel(string name)
	{
		if (!panels.ContainsKey(name))
		{
			Debug.LogError("Cannot toggle panel with name '" + name + "', since it does not exist");
			return;
		}

		// Whether the panel counts as open is read from its GameObject's own active flag, not from
		// the open list.
		if (panels[name].gameObject.activeSelf)
		{
			ClosePanel(name);
		}
		else
		{
			OpenPanel(name);
		}
	}

	public void TogglePanel(UICachedPanel panel)
	{
		if (panel != null && panels.ContainsKey(panel.name))
		{
			TogglePanel(panel.name);
		}
		else
		{
			Debug.LogError("Panel not found!");
		}
	}

	/// <summary>
	/// Closes every tracked panel, then empties the list in a single step.
	/// </summary>
	public void CloseAllPanels()
	{
		for (int i = 0; i < openPanels.Count; i++)
		{
			openPanels[i].Close();
		}

		openPanels.Clear();
	}

	public void CloseAllPanelsImmediate()
	{
		for (int i = 0; i < openPanels.Count; i++)
		{
			openPanels[i].CloseImmidiate();
		}

		openPanels.Clear();
	}

	/// <summary>
	/// A missing name logs an error and returns null, because p keeps its default value.
	/// </summary>
	public UICachedPanel GetPanel(string name)
	{
		UICachedPanel p;
		if (!panels.TryGetValue(name, out p))
		{
			Debug.LogError("Could not find panel with name '" + name + "'");
		}

		return p;
	}

	#region Load Panels In Scene

	/// <summary>
	/// If Panels are part of the scene, they should be registered
	/// within this function.
	/// </summary>
	public void RegisterPanel(UICachedPanel panel)
	{
		// Unity appends "(Clone)" to instantiated objects, so "Shop(Clone)" becomes "Shop", and
		// the object is renamed so that name-based calls using panel.name match the dictionary
		// key.
		string panelName = panel.gameObject.name;
		if (panelName.Contains("(Clone)"))
		{
			panelName = panelName.Substring(0,panelName.IndexOf("(Clone)"));
			panel.gameObject.name = panelName;
		}

		if (panels.ContainsKey(panelName))
		{
			Debug.LogWarning("Panel '" + panelName + "' is already loaded. Skipping...");
			return;
		}

		panels.Add(panelName, panel);

		// Panels with a PlayMakerFSM, or flagged DontCloseAfterInitialization, are left active;
		// every other panel starts hidden.
		if (panel.GetComponent<PlayMakerFSM>() == null && !panel.DontCloseAfterInitialization)
		{
			panel.gameObject.SetActive(false);
		}
	}

	#endregion

	#region Load Panels
	/// <summary>
	/// Handles all the logic necessary to instantiate all panels
	/// </summary>
	public void LoadAllPanels()
	{
		// The root's first child UICamera becomes the input camera, which the reparenting pass
		// below depends on.
		GameObject go = Instantiate(Resources.Load("UI/RSC_UIRoot")) as GameObject;
		go.name = "_UIRoot";
		OrganizeSceneHierachy.MoveToPermanentUIFolder(go);
		uiInputCamera = go.GetComponentInChildren<UICamera>();

		UnityEngine.Object[] items = Resources.LoadAll("UI/MenuPanels", typeof(GameObject));

		// Instantiate all menu panels
		GameObject[] objs = new GameObject[items.Length];
		for (int i = 0; i < items.Length; i++)
		{
			float timeStart = Time.realtimeSinceStartup;
			string name = items[i].name;

			// A skipped name leaves objs[i] null, and the later passes ignore null entries.
			if (panels.ContainsKey(name))
			{
				Debug.LogWarning("Panel '" + name + "' is already loaded. Skipping...");
				continue;
			}

			GameObject instance = Instantiate(items[i]) as GameObject;
			objs[i] = instance;
			// Checks the prefab asset, not the instance; an inactive prefab is still instantiated,
			// and the error is only logged.
			if (!(items[i] as GameObject).activeSelf)
			{
				Debug.LogError("UI Prefab (" + items[i].name + ") was not enabled");
			}
		}

		// organise panels
		for (int i = 0; i < objs.Length; i++)
		{
			GameObject obj = objs[i];
			if (obj == null)
			{
				continue;
			}
			Vector3 tempPos = obj.transform.position;
			Vector3 tempScale = obj.transform.localScale;

			UICachedPanel panel = obj.GetComponent<UICachedPanel>();
			// A panel with ParentUnder set goes under the first child of the instantiated object
			// with that name, at zero local position; without that setting, or if no such object
			// is found, it goes under the input camera.
			if (panel != null && panel.ParentUnder != null)
			{
				GameObject parent = FindParent(objs, panel.ParentUnder.name);

				if (parent != null && parent.transform.GetChild(0) != null)
				{
					obj.transform.parent = parent.transform.GetChild(0);
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localScale = tempScale;
					continue;
				}
				else
				{
					obj.transform.parent = uiInputCamera.transform;
					Debug.LogError("UIController: Couldnt find parent panel for panel: " + obj.name + " , parent name: " + panel.ParentUnder.name);
				}
			}
			else
			{
				obj.transform.parent = uiInputCamera.transform;
			}
			// The world position from instantiation is reused as the local offset under the
			// camera, and the original scale is restored after reparenting.
			obj.transform.localPosition = tempPos;
			obj.transform.localScale = tempScale;
		}

		// Instantiate all FSM prefabs
		UnityEngine.Object[] FSMItems = Resources.LoadAll("UI/FSM", typeof(GameObject));
		for (int i = 0; i < FSMItems.Length; i++)
		{
			GameObject instance = Instantiate(FSMItems[i]) as GameObject;
			// FSM objects go under the UI root, not under the camera.
			instance.transform.parent = go.transform;
		}
	}

	/// <summary>
	/// Does a linear search by current object name, skipping null slots, and returns the first
	/// match or null.
	/// </summary>
	private GameObject FindParent(GameObject[] gameObjects, string parentName)
	{
		for (var i = 0; i < gameObjects.Length; i++)
		{
			if (gameObjects[i] != null && gameObjects[i].name == parentName)
			{
				return gameObjects[i];
			}
		}

		return null;
	}
	#endregion


	#region Serialization
	/// <summary>
	/// Writes fields in a fixed order that Unity_Deserialize must read back identically; uiCamera
	/// and the others are object references, and the flag is a boolean followed by alignment.
	/// </summary>
	public override void Unity_Serialize()
	{
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.itemPanelPrefab);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.uiInputCamera);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.uiCamera);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.uiCameraFront);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.loadAllPanelsOnCreate);
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
	}

	public override void Unity_Deserialize()
	{
		this.itemPanelPrefab = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
		this.uiInputCamera = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UICamera;
		this.uiCamera = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UICamera;
		this.uiCameraFront = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UICamera;
		this.loadAllPanelsOnCreate = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
	}

    public override void Unity_RemapPPtrs()
	{
		// The cast to object compares the raw reference and skips Unity's overloaded null check,
		// so references to destroyed objects are still remapped.
		if ((object)this.itemPanelPrefab != null)
		{
			this.itemPanelPrefab = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.itemPanelPrefab) as UnityEngine.GameObject;
		}
		if ((object)this.uiInputCamera != null)
		{
			this.uiInputCamera = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.uiInputCamera) as UICamera;
		}
		if ((object)this.uiCamera != null)
		{
			this.uiCamera = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.uiCamera) as UICamera;
		}
		if ((object)this.uiCameraFront != null)
		{
			this.uiCameraFront = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.uiCameraFront) as UICamera;
		}
	}
	#endregion
	
	/// <summary>
	/// Supplies only the Resources path for the singleton's prefab.
	/// </summary>
	public struct Creator : ElvaRen.Framework.SingletonCreator
	{
		public string ResourcePath
		{ 
			get { return "UI/RSC_UIController"; }
		}
	}
}
