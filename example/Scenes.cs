/*
 * Builds every scene in code. Register maps build indexes 0 to 3 to builders, and Host runs the
 * matching one when a load takes effect, so the new objects belong to that index. Indexes 0 and 2
 * are a lone SceneManagement object and 3 adds a score text; Game builds index 1 from inactive
 * prefabs, live copies and scripts wired through public fields and tags. The static fields keep
 * the last built objects for Play, and they test false after their scene unloads.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

/// <summary>
/// The host's part in place of the scene files: builds each build index from placeholders, wired
/// the way the scripts look things up (tags, names, public fields).
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Compared exactly: handle-line materials are counted and named green only when they equal
    /// this value.
    /// </summary>
    public static readonly Color Green = new Color(0, 1, 0);

    // The objects that the state lines read, set anew each time their scene loads.
    public static GameObject Beizier, Curves, PathContainer, Lines, Ball, Cart, Canvas, MoveToggle,
        SimulationButton, MainCamera, Light, Car, Player, FollowCamera;
    /// <summary>
    /// Score is the game scene's text and BoardScore the score board's. ScoreText gives both the H,
    /// VH and Best children that ScoreLine reads by index.
    /// </summary>
    public static TextMeshProUGUI Score, BoardScore;

    public static void Register()
    {
        Host.SceneBuilders[0] = () => Board("Menu");
        Host.SceneBuilders[1] = Game;
        Host.SceneBuilders[2] = () => Board("TryAgain");
        // One new text becomes both BoardScore and the script's ScoreObj, so the state line reads
        // the same object the script holds.
        Host.SceneBuilders[3] = () => Board("ScoreBoard").ScoreObj = BoardScore = ScoreText(null);
    }

    static SceneManagement Board(string name) => new GameObject(name).AddComponent<SceneManagement>();

    static GameObject Child(string name, Transform parent, float x = 0, float y = 0)
    {
        var obj = new GameObject(name);
        obj.transform.SetParent(parent);
        obj.transform.position = new Vector3(x, y);
        return obj;
    }

    /// <summary>
    /// Makes a root object with its tag set; Camera.main, for one, finds its camera by tag.
    /// </summary>
    static GameObject Tagged(string name, string tag, float x = 0, float y = 0)
    {
        GameObject obj = Child(name, null, x, y);
        obj.tag = tag;
        return obj;
    }

    /// <summary>
    /// Children are made in the order H, VH, Best, and ScoreLine depends on that order.
    /// </summary>
    static TextMeshProUGUI ScoreText(Transform parent)
    {
        TextMeshProUGUI score = Child("Score", parent).AddComponent<TextMeshProUGUI>();
        foreach (string name in new[] { "H", "VH", "Best" })
            Child(name, score.transform).AddComponent<TextMeshProUGUI>();
        return score;
    }

    static GameObject Sprite(string name, Transform parent)
    {
        GameObject obj = Child(name, parent);
        obj.AddComponent<SpriteRenderer>().material = new Material { color = Color.white };
        return obj;
    }

    static GameObject Curve(GameObject prefab, Transform parent, float x, float y)
    {
        GameObject curve = Object.Instantiate(prefab, parent, false);
        curve.transform.position = new Vector3(x, y);
        return curve;
    }

    // Build index 1: the editor, the track run and the two driving scripts.
    static void Game()
    {
        // Prefabs sit under an inactive holder: neither found nor updated, while their copies are.
        Transform prefabs = new GameObject("Prefabs").transform;
        prefabs.gameObject.SetActive(false);
        GameObject dot = Child("Dot", prefabs);
        GameObject handleLine = Child("HandleLine", prefabs);
        handleLine.AddComponent<LineRenderer>().positionCount = 2;
        GameObject trackLine = Child("TrackLine", prefabs);
        trackLine.AddComponent<LineRenderer>();
        // Track lines carry both a LineRenderer and an EdgeCollider2D, and State reads the point
        // counts of each.
        trackLine.AddComponent<EdgeCollider2D>();
        GameObject point = Sprite("Point", prefabs);
        point.AddComponent<Mouse_ObjectMoving>();
        point.AddComponent<PointArrow>().ArrowPrefab = Child("PointArrow", prefabs);
        GameObject curve = Child("Curve", prefabs);
        // This Collider2D is what the enter command passes to the car's OnTriggerEnter2D. The four
        // point copies are placed while the prefab sits at the origin.
        curve.AddComponent<Collider2D>();
        foreach (Vector2 offset in new[] { new Vector2(-4, 0), new Vector2(-2, 3), new Vector2(2, 3), new Vector2(4, 0) })
            Object.Instantiate(point, curve.transform, false).transform.position = offset;
        GameObject arrows = Sprite("MoveArrows", prefabs);
        // Carries the Cordinates tag and is draggable like the points; Buttons also gets it
        // through its Arrows field.
        arrows.tag = "Cordinates";
        arrows.AddComponent<Mouse_ObjectMoving>();

        Curves = Tagged("BeizierCurves", "BeizierCurves");
        // The first copy is both the Buttons target and the car's target, and its state line reads
        // selected.
        GameObject firstCurve = Curve(curve, Curves.transform, 5, 8);
        Curve(curve, Curves.transform, 20, 6);
        PathContainer = Tagged("PathConatiner", "PathConatiner");
        Lines = new GameObject("Lines");
        Ball = Tagged("SimulatedBall", "SimulatedBall", 1, 9);
        // The ball starts static; State prints its body type, so a script switching it shows.
        Ball.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        Child("Pipe", null, 165, 0);
        GameObject floor = Child("Floor", null, 0, -1);
        // The cart sits at (170, 0) beside the pipe at x 165, and the floor object is handed to
        // its PlayerMovement.
        Cart = Tagged("Motiya", "Motiya", 170, 0);
        Cart.AddComponent<PlayerMovement>().floor = floor;
        Cart.AddComponent<Animator>();
        Light = Child("Global Light", null);
        Light.AddComponent<Light2D>().intensity = 1;
        Tagged("EventSystem", "EventSystem");

        Canvas = new GameObject("Canvas");
        MoveToggle = Child("MoveToggle", Canvas.transform);
        MoveToggle.AddComponent<Toggle>();
        Child("Box", MoveToggle.transform).AddComponent<Image>().color = Color.white;
        SimulationButton = Child("SimulationButton", Canvas.transform);
        Scrollbar scrollX = Child("ScrollbarX", Canvas.transform).AddComponent<Scrollbar>();
        Scrollbar scrollY = Child("ScrollbarY", Canvas.transform).AddComponent<Scrollbar>();
        scrollX.value = 0.25f;
        scrollY.value = 0.5f;
        Score = ScoreText(Canvas.transform);

        // Tagged MainCamera so Camera.main finds it. At z -10 with size 10, it spans 20 world
        // units over the stub's 1080-pixel height, which is 54 pixels per unit.
        MainCamera = Tagged("Main Camera", "MainCamera");
        MainCamera.transform.position = new Vector3(0, 0, -10);
        Camera camera = MainCamera.AddComponent<Camera>();
        camera.orthographicSize = 10;
        CameraScene2 editorCamera = MainCamera.AddComponent<CameraScene2>();
        editorCamera.Cam = camera;
        editorCamera.Target_x = scrollX.gameObject;
        editorCamera.Target_y = scrollY.gameObject;
        // Each texture's name is what the cursor state line prints once a script sets that texture
        // as the cursor.
        editorCamera.Texture_l = new List<Texture2D> { new Texture2D { name = "grab cursor" }, new Texture2D { name = "arrow cursor" } };
        MainCamera.AddComponent<CameraFollow>().Target = Cart;

        Beizier = Tagged("Beizier", "Beizier");
        Beizier.AddComponent<BeizierEquation>();
        BeizierMovements movements = Beizier.AddComponent<BeizierMovements>();
        movements.Arry_Holder = Curves;
        movements.BezierpointGap = 2;
        movements.Radius = 0.2f;
        movements.PathPoints = dot;
        movements.PathPointsLines = handleLine;
        // Green and red are the two colours State counts among the handle lines.
        movements.listMaterials = new List<Material> { new Material { color = Green }, new Material { color = Color.red } };
        Buttons buttons = Beizier.AddComponent<Buttons>();
        buttons.Target = firstCurve;
        buttons.Arrows = arrows;
        buttons.BeizierCurvePrefab = curve;
        buttons.Point_Prefab = point;
        buttons.BeizierCurveParent = Curves;
        buttons.ToogleMove = MoveToggle;
        LineRender lineRender = Beizier.AddComponent<LineRender>();
        lineRender.BeizierCurves = Curves;
        lineRender.LinePrefab = trackLine;
        lineRender.Ball = Ball;
        lineRender.LineC = Lines;
        lineRender.Toggle = MoveToggle;
        lineRender.SimulationButton = SimulationButton;
        lineRender.Rat = Cart;
        lineRender.GlobalLight = Light;
        lineRender.Canvas = Canvas;
        // The game scene's SceneManagement shares the score text, the simulation button and the
        // light with LineRender.
        SceneManagement sceneManagement = Beizier.AddComponent<SceneManagement>();
        sceneManagement.ScoreObj = Score;
        sceneManagement.SimulationButton = SimulationButton;
        sceneManagement.GlobalLight = Light;

        // The driving scripts: a car on the first curve, and a keyboard player with its own camera.
        Car = Child("Car", null);
        Player_Movement car = Car.AddComponent<Player_Movement>();
        car.Beizier = movements;
        car.Target = firstCurve;
        car.Player_Animator = Car.AddComponent<Animator>();
        // The follow camera is not tagged MainCamera, so Camera.main and the drag command keep
        // using the editor camera.
        Player = Child("Player", null, 40, 5);
        Player player = Player.AddComponent<Player>();
        player.Player_Animator = Player.AddComponent<Animator>();
        player.spriteRenderer = Player.AddComponent<SpriteRenderer>();
        FollowCamera = Child("Follow Camera", null);
        FollowCamera.AddComponent<Camera>();
        FollowCamera.AddComponent<Cameraa>().Target = Player;
    }
}
