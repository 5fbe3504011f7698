using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ElvaRen.Framework;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;
using static ElvaRen.Messages.Tentacles2Touch.CameraMessages;
using static ElvaRen.Messages.Tentacles2Touch.InputMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using static ElvaRen.Messages.Tentacles2Touch.MouseKeyboardMessages;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Framework.Localization;
using AwardEyes = ElvaRen.Messages.Tentacles2Touch.SessionMessages.AwardEyes;

// Part 006's camera controllers, touch input, debug menu, UI panels, mesh tools
// and the engine bridge's type descriptors.
[Collection("Engine")]
public class UiInputTests
{
    // Every descriptor in 006 reports a type, and one that creates an instance creates that type.
    [Fact]
    public void EveryDescriptorCreatesTheTypeItReports()
    {
        List<Type> descriptors = typeof(CameraPathHandler).Assembly.GetTypes()
            .Where(t => typeof(RuntimeTypeInfoBase).IsAssignableFrom(t) && !t.IsAbstract).ToList();
        Assert.True(descriptors.Count > 700, descriptors.Count + " descriptors");
        List<string> wrong = new List<string>();
        int created = 0;
        foreach (Type t in descriptors)
        {
            RuntimeTypeInfoBase descriptor = (RuntimeTypeInfoBase)Activator.CreateInstance(t);
            Type type = descriptor.GetSystemType();
            object instance;
            try { instance = descriptor.CreateInstance(); }
            catch (Exception e) { wrong.Add(t.Name + ": " + e.GetType().Name + " " + e.Message); continue; }
            if (instance == null) continue;
            created++;
            if (instance is ScriptableObject) UnityEngine.Object.DestroyImmediate((ScriptableObject)instance);
            if (instance.GetType() != type) wrong.Add(t.Name + " creates " + instance.GetType() + " but reports " + type);
        }
        Assert.Empty(wrong);
        Assert.True(created > 500, created + " created");
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    // ---- camera controllers ----

    // The level's main camera, with its four cameras and a fixed default controller. It is a level's singleton, so
    // each test removes it again (Drop) when done.
    static MainCamera Cam()
    {
        if (MainCamera.IsLoaded) return MainCamera.Instance;
        GameObject go = new GameObject("UiTestMainCamera");
        go.SetActive(false);
        MainCamera cam = go.AddComponent<MainCamera>();
        foreach (string field in new[] { "_gameplayInputCam", "_gameplayRenderCam", "_inPitstopBackCam", "_inPitstopCamera" })
            Set(cam, field, Child<Camera>(field, go));
        cam.defaultCamController = Child<FixedCamController>("DefaultCam", go);
        go.SetActive(true);
        PlayerLoop.Step();
        return cam;
    }

    static T Child<T>(string name, GameObject parent) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    static void Drop(params Component[] singletons)
    {
        foreach (Component c in singletons)
            if (c != null && c.name.StartsWith("UiTest")) UnityEngine.Object.DestroyImmediate(c.gameObject);
    }

    static BaseCameraController Current(MainCamera cam)
    {
        Assert.Single(cam.camControllers);
        return cam.camControllers[0].controller;
    }

    // A level's condition fires its camera action, which switches the main camera's controller; another
    // action switches it back to the default.
    [Fact]
    public void LevelActionsSwitchTheCameraControllerAndBackToTheDefault()
    {
        MainCamera cam = Cam();
        FixedCamController closeUp = new GameObject("CloseUpCam").AddComponent<FixedCamController>();
        GameObject trigger = new GameObject("CamTrigger");
        DebugCondition condition = trigger.AddComponent<DebugCondition>();
        trigger.AddComponent<ActionCameraSetController>().controller = closeUp;
        GameObject back = new GameObject("CamBack");
        DebugCondition backCondition = back.AddComponent<DebugCondition>();
        back.AddComponent<ActionCameraSetDefault>();
        PlayerLoop.RunFrames(2);

        condition.status = true;
        PlayerLoop.RunFrames(3);
        Assert.Same(closeUp, Current(cam));
        backCondition.status = true;
        PlayerLoop.RunFrames(3);
        Assert.Same(cam.defaultCamController, Current(cam));
        UnityEngine.Object.DestroyImmediate(trigger);
        UnityEngine.Object.DestroyImmediate(back);
        UnityEngine.Object.DestroyImmediate(closeUp.gameObject);
        Drop(cam);
    }

    // A pit stop locks the camera: only a switch naming the lock's owner gets through until it unlocks.
    [Fact]
    public void LockedCameraTakesOnlyTheLockOwnersSwitch()
    {
        MainCamera cam = Cam();
        FixedCamController other = new GameObject("OtherCam").AddComponent<FixedCamController>();
        FixedCamController pitstop = new GameObject("PitstopCam").AddComponent<FixedCamController>();
        GameObject owner = new GameObject("PitStop");
        BaseCameraController before = Current(cam);

        MessageSystem.Send(new LockCamController(owner));
        MessageSystem.Send(new SetCamController(other));
        MessageSystem.Send(new ChangeToDefaultCamController());
        BaseCameraController whileLocked = Current(cam);
        MessageSystem.Send(new SetCamController(pitstop, owner));
        BaseCameraController byOwner = Current(cam);
        MessageSystem.Send(new UnlockCamController());
        MessageSystem.Send(new SetCamController(other));
        BaseCameraController afterUnlock = Current(cam);
        MessageSystem.Send(new ChangeToDefaultCamController());

        Assert.Same(before, whileLocked);
        Assert.Same(pitstop, byOwner);
        Assert.Same(other, afterUnlock);
        UnityEngine.Object.DestroyImmediate(owner);
        UnityEngine.Object.DestroyImmediate(other.gameObject);
        UnityEngine.Object.DestroyImmediate(pitstop.gameObject);
        Drop(cam);
    }

    // A camera path: nodes chained and initialised as the section sequencer does it.
    static CurveNodePath Path(string name, params Vector3[] points)
    {
        CurveNodePath path = new GameObject(name).AddComponent<CurveNodePath>();
        List<CurveNode> nodes = points.Select(p =>
        {
            CurveNode node = Child<CurveNode>("node", path.gameObject);
            node.transform.position = p;
            return node;
        }).ToList();
        for (int i = 0; i + 1 < nodes.Count; i++) nodes[i].nextNode = nodes[i + 1];
        foreach (CurveNode node in nodes) node.Init();
        path.Initialize(nodes[0]);
        return path;
    }

    // Framing a subject puts the camera its shot's distance behind it (the default distance when it asks for no
    // shot), looking along the given direction.
    [Fact]
    public void FramingPlacesTheCameraTheShotsDistanceBehindTheSubject()
    {
        Transform subject = new GameObject("Subject").transform;
        subject.position = new Vector3(2f, 0f, 20f);
        framingParams_t closeUp = new framingParams_t { transform = subject, preferredDistance = framingShot_t.CLOSE_UP };
        framingParams_t noShot = new framingParams_t { transform = subject, preferredDistance = framingShot_t.NONE };
        framingTransform_t a = new framingTransform_t(), b = new framingTransform_t();
        Camera camera = subject.gameObject.AddComponent<Camera>();

        FramingSystem.SetFramingFromRotation(ref a, camera, new List<framingParams_t> { closeUp }, Vector3.forward, Vector3.up);
        FramingSystem.SetFramingFromRotation(ref b, camera, new List<framingParams_t> { noShot }, Vector3.forward, Vector3.up);

        Assert.Equal(new Vector3(2f, 0f, 17f), a.position);
        Assert.Equal(Quaternion.identity, a.rotation);
        Assert.Equal(new Vector3(2f, 0f, 20f - FramingSystem.MIN_FRAMING_DISTANCE), b.position);
        UnityEngine.Object.DestroyImmediate(subject.gameObject);
    }

    // A new main path drops the camera's temporary blends (a camera field's); when it is destroyed the handler falls back to its
    // default path and tells the level again.
    [Fact]
    public void NewMainPathEndsBlendsAndItsDestructionRestoresTheDefaultPath()
    {
        MainCamera cam = Cam();
        CameraPathHandler handler;
        if (CameraPathHandler.IsLoaded) handler = CameraPathHandler.Instance;
        else
        {
            GameObject go = new GameObject("UiTestCameraPathHandler");
            go.SetActive(false);
            handler = go.AddComponent<CameraPathHandler>();
            CurveNodePath defaultPath = Path("DefaultPath", Vector3.zero, new Vector3(0, 0, 50));
            defaultPath.transform.parent = go.transform;
            Set(handler, "defaultPath", defaultPath);
            go.SetActive(true);
        }
        CurveNodePath mainPath = handler.MainPath;
        GameObject field = new GameObject("CamField");
        field.SetActive(false);
        field.AddComponent<CamControllerField>().controller = Child<FixedCamController>("FieldCam", field);
        field.SetActive(true);
        field.SendMessage("TriggeredByLemmyEnter", (Collider)null);
        int blended = cam.camControllers.Count;
        int resets = 0;
        MessageSystem.Register<OnMainPathReset>(m => resets++, field);

        CurveNodePath newPath = Path("NewMainPath", Vector3.zero, new Vector3(0, 0, 30));
        handler.SetNewMainPath(newPath);
        Assert.Same(newPath, handler.MainPath);
        UnityEngine.Object.DestroyImmediate(newPath.gameObject);

        Assert.Equal(2, blended);
        Assert.Single(cam.camControllers);
        Assert.Same(mainPath, handler.MainPath);
        Assert.Equal(2, resets);
        UnityEngine.Object.DestroyImmediate(field);
        Drop(cam, handler);
    }

    // ---- touch input ----

    // The player's touch input, with the gameplay camera's input area on the right half of the screen, so that a
    // finger put down on the left half swipes without shooting.
    static LemmyTouchInput TouchInput(out Camera inputCam)
    {
        inputCam = Cam().InputCam;
        inputCam.rect = new Rect(0.5f, 0f, 0.5f, 1f);
        LemmyTouchInput input = new GameObject("LemmyTouchInput").AddComponent<LemmyTouchInput>();
        PlayerLoop.Step();
        return input;
    }

    static void Finger(TouchPhase phase, float x)
    {
        Input.SetTouches(new Touch { fingerId = 3, position = new Vector2(x, 240f), phase = phase });
        PlayerLoop.Step();
    }

    static List<string> SwipeLog(out GameObject owner)
    {
        List<string> log = new List<string>();
        owner = new GameObject("SwipeLog");
        MessageSystem.Register<SwipeStarted>(m => log.Add("started"), owner);
        MessageSystem.Register<PowerSwipeUpdated>(m => log.Add("shield " + m.shieldFraction.ToString("0.00")), owner);
        MessageSystem.Register<SwipeEnded>(m => log.Add("ended"), owner);
        MessageSystem.Register<MenuCursorOn>(m => log.Add("cursor on"), owner);
        MessageSystem.Register<MenuCursorOff>(m => log.Add("cursor off"), owner);
        return log;
    }

    static void Done(GameObject logOwner, LemmyTouchInput input, Camera inputCam)
    {
        Input.SetTouches();
        inputCam.rect = new Rect(0f, 0f, 1f, 1f);
        UnityEngine.Object.DestroyImmediate(logOwner);
        UnityEngine.Object.DestroyImmediate(input.gameObject);
        Drop(MainCamera.Instance);
    }

    // Input is shut until the first sprint is ready; then a finger dragged left half of the shield distance
    // reports the shield at 0.5 and lifting it ends the swipe.
    [Fact]
    public void SwipeLeftReportsShieldProgressAndEndsOnLift()
    {
        Camera inputCam;
        LemmyTouchInput input = TouchInput(out inputCam);
        GameObject owner;
        List<string> log = SwipeLog(out owner);
        float half = 0.5f * TweakableData.Instance.swipeDeltaHorizontal * ScreenTools.DPI;
        Finger(TouchPhase.Began, 300f);
        Finger(TouchPhase.Moved, 300f - half);
        Finger(TouchPhase.Ended, 300f - half);
        Input.SetTouches();
        PlayerLoop.Step();
        Assert.Empty(log);

        MessageSystem.Send(new SprintIsReady());
        Finger(TouchPhase.Began, 300f);
        Finger(TouchPhase.Moved, 300f - half);
        Finger(TouchPhase.Ended, 300f - half);
        Done(owner, input, inputCam);

        Assert.Equal(new[] { "started", "shield 0.50", "shield 0.50", "ended" }, log);
    }

    // A swipe past the power distance fires the power and ends at once, with the finger still down.
    [Fact]
    public void FullSwipeEndsBeforeTheFingerLifts()
    {
        Camera inputCam;
        LemmyTouchInput input = TouchInput(out inputCam);
        MessageSystem.Send(new SprintIsReady());
        GameObject owner;
        List<string> log = SwipeLog(out owner);
        Finger(TouchPhase.Began, 100f);
        Finger(TouchPhase.Moved, 100f + 1.5f * TweakableData.Instance.swipeDeltaHorizontal * ScreenTools.DPI);
        Done(owner, input, inputCam);

        Assert.Equal(new[] { "started", "ended" }, log);
    }

    // A named disabler blocks swipes and shows the menu cursor; removing it hides the cursor again.
    [Fact]
    public void DisabledShootingInputIgnoresSwipesUntilEnabled()
    {
        Camera inputCam;
        LemmyTouchInput input = TouchInput(out inputCam);
        MessageSystem.Send(new SprintIsReady());
        GameObject owner;
        List<string> log = SwipeLog(out owner);
        MessageSystem.Send(new DisableShootingInput("Menu"));
        Finger(TouchPhase.Began, 100f);
        Finger(TouchPhase.Moved, 100f + 2f * ScreenTools.DPI);
        MessageSystem.Send(new EnableShootingInput("Menu"));
        Done(owner, input, inputCam);

        Assert.Equal(new[] { "cursor on", "cursor off" }, log);
    }

    // A finger that leaves the screen without an ended touch still ends the swipe, where it was last seen.
    [Fact]
    public void FingerVanishingMidSwipeEndsTheSwipe()
    {
        Camera inputCam;
        LemmyTouchInput input = TouchInput(out inputCam);
        MessageSystem.Send(new SprintIsReady());
        GameObject owner;
        List<string> log = SwipeLog(out owner);
        float half = 0.5f * TweakableData.Instance.swipeDeltaHorizontal * ScreenTools.DPI;
        Finger(TouchPhase.Began, 300f);
        Finger(TouchPhase.Moved, 300f - half);
        Input.SetTouches();
        PlayerLoop.Step();
        Done(owner, input, inputCam);

        Assert.Equal(new[] { "started", "shield 0.50", "shield 0.50", "ended" }, log);
    }

    // ---- UI panels ----

    // A menu panel as the UI scene holds one: it registers itself with the UI controller when it wakes.
    static UICachedPanel Panel(string name, bool withFsm = false)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        UICachedPanel panel = go.AddComponent<UICachedPanel>();
        panel.OnClosingAudioEvent = new FabricAudioEventTrigger(null);
        panel.OnClosedAudioEvent = new FabricAudioEventTrigger(null);
        panel.OnOpeningAudioEvent = new FabricAudioEventTrigger(null);
        panel.OnOpenAudioEvent = new FabricAudioEventTrigger(null);
        if (withFsm) go.AddComponent<PlayMakerFSM>();
        go.SetActive(true);
        return panel;
    }

    class PanelWidget : MonoBehaviour
    {
        public readonly List<string> calls = new List<string>();
        void OnOpenPanelStart() { calls.Add("start"); }
        void OnOpenPanelEnd() { calls.Add("end"); }
    }

    // A panel of the UI scene registers itself under its name (without the clone suffix); the UI controller
    // opens it (its widgets hear the open start and end) and closes it; a closing callback runs for one close only.
    [Fact]
    public void ControllerOpensARegisteredPanelAndItsClosingCallbackRunsOnce()
    {
        UICachedPanel panel = Panel("UiTestShop(Clone)");
        PanelWidget widget = new GameObject("Widget").AddComponent<PanelWidget>();
        widget.transform.parent = panel.transform;
        UIController ui = UIController.Instance;
        int closings = 0;

        Assert.False(panel.gameObject.activeSelf);
        Assert.Same(panel, ui.OpenPanel("UiTestShop", () => closings++));
        Assert.True(panel.IsOpen && panel.gameObject.activeSelf);
        Assert.Equal(new[] { "start", "end" }, widget.calls);
        ui.ClosePanel("UiTestShop");
        Assert.True(panel.IsClosed);
        Assert.False(panel.gameObject.activeSelf);
        ui.OpenPanel("UiTestShop");
        ui.ClosePanel("UiTestShop");

        Assert.Equal(1, closings);
        Assert.Null(ui.OpenPanel("UiTestNoSuchPanel"));
    }

    // The front check is the front camera's own: found before the input camera, it answers without one.
    [Fact]
    public void FrontInterfaceCheckNeedsOnlyTheFrontCamera()
    {
        UIController ui = UIController.Instance;
        GameObject front = new GameObject("front");
        front.tag = "UIRenderCameraFront";
        front.AddComponent<Camera>();
        front.AddComponent<UICamera>();
        PlayerLoop.Step();

        bool hit = UIController.CheckForInterfaceHitGUIFront(Vector2.zero);
        UnityEngine.Object.DestroyImmediate(front);

        Assert.False(hit);
    }

    // The shopkeeper's queue shows a top-priority message at once in its bubble, closed after its time; once
    // destroyed it hears no more.
    [Fact]
    public void ShopkeeperQueueShowsATopMessageAndHearsNoneOnceDestroyed()
    {
        GameObject go = new GameObject("queue");
        go.SetActive(false);
        InPitstopInfoQueue queue = go.AddComponent<InPitstopInfoQueue>();
        UICachedPanel bubble = Panel("UiTestBubble");
        Set(queue, "_speechbubble", bubble);
        Set(queue, "_messageText", Child<UILabel>("text", go));
        go.SetActive(true);
        var states = new List<string>();
        System.Action<ChangeShopKeeperState> heard = m => states.Add(m.stateName);
        MessageSystem.Register(heard);
        var top = new InPitstopInfo.InPitstopMessage(new ShopkeeperMessage { Message = LocalizedString.Empty, ShopkeeperReaction = "wave" }, 99);

        MessageSystem.Send(top);
        PlayerLoop.RunFrames(5);
        bool closedAfterItsTime = bubble.IsClosed;
        UnityEngine.Object.DestroyImmediate(go);
        MessageSystem.Send(top);
        MessageSystem.UnRegister(heard);
        UnityEngine.Object.DestroyImmediate(bubble.gameObject);

        Assert.True(closedAfterItsTime);
        Assert.Equal(new[] { "wave" }, states);
    }

    // A panel driven by a state machine stays up while the machine starts, and closes itself two frames later.
    [Fact]
    public void PanelWithAStateMachineClosesItselfTwoFramesAfterWaking()
    {
        UICachedPanel panel = Panel("UiTestFsmPanel", true);
        Assert.True(panel.gameObject.activeSelf);
        PlayerLoop.Step();
        Assert.True(panel.gameObject.activeSelf);
        PlayerLoop.Step();
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(panel.IsClosed);
    }

    // ---- debug menu ----

    // The debug menu's panel as the UI scene holds it: a table with one template button and a close button.
    static UICachedPanel DebugPanel(out UITable table)
    {
        UICachedPanel panel;
        UIController.Instance.Panels.TryGetValue("DebugMenu (CP)", out panel);
        if (panel == null)
        {
            panel = Panel("DebugMenu (CP)");
            table = new GameObject("Options").AddComponent<UITable>();
            table.transform.parent = panel.transform;
            UIButton button = new GameObject("Button").AddComponent<UIButton>();
            button.transform.parent = table.transform;
            new GameObject("Label").AddComponent<UILabel>().transform.parent = button.transform;
            GameObject close = new GameObject("Close");
            close.tag = "BTN_CloseDebug";
            close.AddComponent<UIButtonDelegate>();
            close.transform.parent = panel.transform;
        }
        table = panel.GetComponentsInChildren<UITable>(true)[0];
        if (!DebugManager.IsLoaded) DebugManager.Create();
        PlayerLoop.Step();
        return panel;
    }

    static void FiveFingers()
    {
        Input.SetTouches(Enumerable.Range(0, 5).Select(i => new Touch { fingerId = i, position = new Vector2(100f * i, 100f) }).ToArray());
        PlayerLoop.Step();
    }

    // Five fingers open the menu (time stops, shooting is off); its buttons, built on first open, run their
    // actions; five fingers again close it.
    [Fact]
    public void FiveFingersOpenTheDebugMenuWhoseButtonsRunTheirActions()
    {
        UITable table;
        UICachedPanel panel = DebugPanel(out table);
        List<string> log = new List<string>();
        GameObject owner = new GameObject("DebugLog");
        MessageSystem.Register<DisableShootingInput>(m => log.Add("disable " + m.Disabler), owner);
        MessageSystem.Register<EnableShootingInput>(m => log.Add("enable " + m.Disabler), owner);
        MessageSystem.Register<AwardEyes>(m => log.Add("eyes"), owner);

        float timeScale = Time.timeScale;
        FiveFingers();
        Input.SetTouches();
        PlayerLoop.Step();
        bool open = panel.IsOpen;
        float stopped = Time.timeScale;
        UILabel eyes = table.GetComponentsInChildren<UILabel>(true).Single(l => l.name == "Get More Eyes (points)");
        eyes.transform.parent.gameObject.SendMessage("OnClick");
        FiveFingers();
        Input.SetTouches();
        PlayerLoop.Step();
        UnityEngine.Object.DestroyImmediate(owner);

        Assert.True(open);
        Assert.Equal(0f, stopped);
        Assert.Equal("Get More Eyes (points) shift+P", eyes.text);
        Assert.Equal(new[] { "disable DebugMenu", "eyes", "enable DebugMenu" }, log);
        Assert.False(panel.gameObject.activeSelf);
        Assert.Equal(timeScale, Time.timeScale);
    }

    // Holding five fingers over several frames, or lifting one and putting it back, toggles the menu once.
    [Fact]
    public void FiveFingerToggleWaitsForAllFingersToLift()
    {
        UITable table;
        UICachedPanel panel = DebugPanel(out table);
        FiveFingers();
        FiveFingers();
        Input.SetTouches(new Touch(), new Touch(), new Touch(), new Touch());
        PlayerLoop.Step();
        FiveFingers();
        bool open = panel.IsOpen;
        Input.SetTouches();
        PlayerLoop.Step();
        FiveFingers();
        Input.SetTouches();
        PlayerLoop.Step();

        Assert.True(open);
        Assert.False(panel.gameObject.activeSelf);
    }

    // ---- mesh tools ----

    static Mesh Quads(params Vector3[] corners)
    {
        List<Vector3> vertices = new List<Vector3>();
        List<int> triangles = new List<int>();
        foreach (Vector3 c in corners)
        {
            int b = vertices.Count;
            vertices.AddRange(new[] { c, c + Vector3.up, c + Vector3.up + Vector3.right, c + Vector3.right });
            triangles.AddRange(new[] { b, b + 1, b + 2, b, b + 2, b + 3 });
        }
        Mesh mesh = new Mesh();
        mesh.vertices = vertices.ToArray();
        mesh.uv = new Vector2[vertices.Count];
        mesh.triangles = triangles.ToArray();
        mesh.RecalculateNormals();
        return mesh;
    }

    // The static batching pass merges the renderers that share a material into one built mesh and removes them.
    [Fact]
    public void StaticBatchingMergesRenderersSharingAMaterial()
    {
        Material material = new Material(Shader.Find("Diffuse")) { name = "Rock" };
        GameObject root = new GameObject("Section");
        foreach (float x in new[] { 0f, 5f })
        {
            GameObject rock = new GameObject("Rock");
            rock.transform.parent = root.transform;
            rock.transform.position = new Vector3(x, 0f, 0f);
            rock.AddComponent<MeshFilter>().sharedMesh = Quads(Vector3.zero);
            rock.AddComponent<MeshRenderer>().sharedMaterial = material;
        }

        StaticBatching.CombineMeshes(root, new List<Bounds>(), false, false, false, true);

        Transform batch = root.transform.GetChild(0);
        Assert.Equal(1, root.transform.childCount);
        Assert.Equal("_Static_SOLID_Rock", batch.name);
        Mesh built = batch.GetChild(0).GetComponent<MeshFilter>().sharedMesh;
        Assert.Equal(8, built.vertexCount);
        Assert.Equal(12, built.triangles.Length);
        Assert.Contains(new Vector3(6f, 1f, 0f), built.vertices);
        UnityEngine.Object.DestroyImmediate(root);
    }

    // A mesh split into its connected pieces: each quad becomes one piece centred on its own middle; a lone
    // triangle that shares no edge is a piece of its own.
    [Fact]
    public void MeshElementGroupSplitsAMeshIntoItsConnectedPieces()
    {
        Mesh mesh = Quads(Vector3.zero, new Vector3(10f, 0f, 0f));
        mesh.vertices = mesh.vertices.Concat(new[] { new Vector3(0, 5, 0), new Vector3(0, 6, 0), new Vector3(1, 5, 0) }).ToArray();
        mesh.uv = new Vector2[mesh.vertexCount];
        mesh.triangles = mesh.triangles.Concat(new[] { 8, 9, 10 }).ToArray();
        mesh.RecalculateNormals();

        meshElement_t[] pieces = new MeshElementGroup(mesh).meshElements;

        Assert.Equal(3, pieces.Length);
        Assert.Equal(new[] { 1f / 3f, 0.5f, 10.5f }, pieces.Select(p => p.position.x).OrderBy(x => x));
        Assert.All(pieces, p => Assert.True(p.mesh.vertices.Aggregate(Vector3.zero, (a, v) => a + v) / p.mesh.vertexCount == Vector3.zero));
    }

    // A generated line builds its strip (two vertices a point) on its first frame and is rebuilt between two points
    // on demand.
    [Fact]
    public void GeneratedLineBuildsItsStripAndSpansTwoPoints()
    {
        GameObject go = new GameObject("Line");
        GeneratedMeshLine line = go.AddComponent<GeneratedMeshLine>();
        line.NumSegments = 4;
        PlayerLoop.Step();
        Mesh mesh = go.GetComponent<MeshFilter>().sharedMesh;
        int vertices = mesh.vertexCount;

        line.DoLineFromTo(new Vector3(1f, 0f, 0f), new Vector3(1f, 0f, 7f));

        Assert.Equal(8, vertices);
        Assert.Equal(7f, line.Length, 4);
        Assert.Equal(7f, mesh.vertices.Max(v => v.z), 3);
        Assert.Equal(new Vector3(1f, 0f, 0f), go.transform.position);
        UnityEngine.Object.DestroyImmediate(go);
    }
}
