/*
 * Drives the example game without an engine: the constructor resets the static Host state and
 * starts a fresh game through Play.Start, and each test then issues clicks, drags, axis values,
 * hits and frame counts through Play.Do and reads back positions, colours, counts and texts from
 * the objects Scenes exposes. The static helpers query the live scene on every call, so they
 * reflect whatever the last action left. Host is static and Output swaps the process-wide Console
 * writer, which is why the assembly attribute below makes the tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, then the rules they rest on. Each starts the example's game
// scene (build index 1) and acts on it as a player does, through Play's actions and the frame loop.
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one and clears the held
    /// axis values, the quit flag and the simulation-off flag that an earlier test may have left
    /// set.
    /// </summary>
    public JobTests()
    {
        Host.Axes.Clear();
        Host.QuitAsked = false;
        SceneManagement.SimulatedOff = false;
        Play.Start();
    }

    /// <summary>
    /// A snapshot of the direct children in sibling order; the array does not follow later changes
    /// to the hierarchy.
    /// </summary>
    static Transform[] Children(Transform parent) => Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray();
    static Transform Curve(int i) => Scenes.Curves.transform.GetChild(i);
    static BeizierMovements Movements => Scenes.Beizier.GetComponent<BeizierMovements>();
    static Buttons Buttons => Scenes.Beizier.GetComponent<Buttons>();
    static LineRender LineRender => Scenes.Beizier.GetComponent<LineRender>();
    static Transform[] Path => Children(Scenes.PathContainer.transform);
    /// <summary>
    /// Path children without a LineRenderer count as sampled dots; those with one are lines.
    /// </summary>
    static int Dots => Path.Count(t => t.GetComponent<LineRenderer>() == null);
    /// <summary>
    /// For a dot the null-conditional gives null, and null == true is false, so dots never count as
    /// lines of any colour.
    /// </summary>
    static int HandleLines(Color color) => Path.Count(t => t.GetComponent<LineRenderer>()?.material.color.Equals(color) == true);
    /// <summary>
    /// Casting to Vector2 drops z; the assertions compare the text as two-decimal pairs such as
    /// (1.00, 8.00).
    /// </summary>
    static string[] Points(int curve) => Children(Curve(curve)).Select(p => ((Vector2)p.position).ToString()).ToArray();
    static Vector3 Cart => Scenes.Cart.transform.position;
    static Vector3 Camera => Scenes.MainCamera.transform.position;
    static float Zoom => Scenes.MainCamera.GetComponent<UnityEngine.Camera>().orthographicSize;
    /// <summary>
    /// The score text has numbered children: the tests read 0 and 1 as the two factors of the score
    /// and 2 as the high score.
    /// </summary>
    static string Text(TextMeshProUGUI score, int child) => score.transform.GetChild(child).GetComponent<TextMeshProUGUI>().text;
    // The car's heading: +y rotated by its z angle.
    static Vector2 CarHeading
    {
        get
        {
            // Degrees to radians; for example z = 90 gives (-1, 0), pointing left, so a positive z
            // turn is anticlockwise.
            float z = Scenes.Car.transform.eulerAngles.z * Mathf.PI / 180;
            return new Vector2(-Mathf.Sin(z), Mathf.Cos(z));
        }
    }

    /// <summary>
    /// Precision 2 rounds both values to two decimals before comparing; z is not checked.
    /// </summary>
    static void Near(float x, float y, Vector3 v)
    {
        Assert.Equal(x, v.x, 2);
        Assert.Equal(y, v.y, 2);
    }

    /// <summary>
    /// Captures what one action writes to the console; the finally puts the previous writer back
    /// even if the action throws, so later tests do not write into this buffer.
    /// </summary>
    static string Output(string action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Play.Do(action);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void Job01_BEquationEvaluatesACurveOfAnyDegree()
    {
        var equation = Scenes.Beizier.GetComponent<BeizierEquation>();
        Vector2[] cubic = { new Vector2(0, 0), new Vector2(0, 4), new Vector2(4, 4), new Vector2(4, 0) };
        Near(0, 0, equation.BEquation(cubic, 0));
        // At t = 0.5 the cubic weights are 1/8, 3/8, 3/8, 1/8: x = (0 + 0 + 12 + 4)/8 = 2, y = (0
        // + 12 + 12 + 0)/8 = 3; the quadratic's 1/4, 1/2, 1/4 give (1, 1), and fourteen equal
        // points give (1, 1) for any weights that sum to one.
        Near(2, 3, equation.BEquation(cubic, 0.5f));
        Near(4, 0, equation.BEquation(cubic, 1));
        Near(1, 1, equation.BEquation(new[] { new Vector2(0, 0), new Vector2(1, 2), new Vector2(2, 0) }, 0.5f));
        // Fourteen points, as ten clicks on AddPoint give: 13! is past the int range.
        Near(1, 1, equation.BEquation(Enumerable.Repeat(new Vector2(1, 1), 14).ToArray(), 0.5f));
    }

    [Fact]
    public void Job02_GizmosPointsSampleGapTimesEndToEndDistance()
    {
        Vector3[] points = Movements.GizmosPoints(Curve(0).gameObject);
        Vector2[] flat = Movements.GizmosPoints2d(Curve(0).gameObject);
        // Gap 2 times distance 8 gives t = i/16 for i = 0..16.
        Assert.Equal(17, points.Length);
        Assert.Equal(17, flat.Length);
        Near(1, 8, points[0]);
        // Sample 8 is t = 0.5 on curve 0, (1,8), (3,11), (7,11), (9,8): x = (1 + 9 + 21 + 9)/8 =
        // 5, y = (8 + 33 + 33 + 8)/8 = 10.25.
        Near(5, 10.25f, points[8]);
        Near(9, 8, flat[16]);
        // The 3D samples carry z = -3, while the 2D ones have no z.
        Assert.Equal(-3, points[8].z);

        // 2 * 7.997 = 15.994 lies within the loop's 0.01 slack of 16, so i runs to 16.
        Play.Do("drag 9 8 8.997 8");
        Assert.Equal(17, Movements.GizmosPoints(Curve(0).gameObject).Length);
        Assert.Equal(17, Movements.GizmosPoints2d(Curve(0).gameObject).Length);
    }

    [Fact]
    public void Job03_EditorViewColoursTheSelectedCurveAndLinksMiddlePoints()
    {
        // Each of the two curves spans 8 units end to end, giving 17 dots apiece.
        Assert.Equal(34, Dots);
        // Each four-point curve shows two handle lines: green for the selected curve 0, red for
        // curve 1.
        Assert.Equal(2, HandleLines(Scenes.Green));
        Assert.Equal(2, HandleLines(Color.red));

        Play.Do("click AddPoint");
        Play.Do("click AddPoint");
        // Six points: two handle lines and a line from each of points 2 and 3 to the curve.
        Assert.Equal(4, HandleLines(Scenes.Green));
        Assert.Equal(2, HandleLines(Color.red));
    }

    [Fact]
    public void Job04_AddPointAppendsOneOneFromTheLastPoint()
    {
        Play.Do("click AddPoint");
        // The new point is the last one plus (1, 1): (9, 8) becomes (10, 9).
        Assert.Equal(new[] { "(1.00, 8.00)", "(3.00, 11.00)", "(7.00, 11.00)", "(9.00, 8.00)", "(10.00, 9.00)" }, Points(0));
        // Curve 0 now spans sqrt(82): 19 dots, beside curve 1's 17.
        Assert.Equal(36, Dots);
    }

    [Fact]
    public void Job05_AddCurveAddsASelectedCurveWhereTheSelectedOneSits()
    {
        Play.Do("click AddCurve");
        Assert.Equal(3, Scenes.Curves.transform.childCount);
        Assert.Equal(Points(0), Points(2));
        Assert.Same(Curve(2).gameObject, Buttons.Target);
        Assert.Equal(2, Movements.Target_Index);
        // The copy is now selected and holds the green lines; curves 0 and 1 each show two red
        // ones.
        Assert.Equal(2, HandleLines(Scenes.Green));
        Assert.Equal(4, HandleLines(Color.red));
    }

    [Fact]
    public void Job06_DeletePointRemovesTheLastPointThenTheCurveAtTwo()
    {
        Play.Do("click AddCurve");
        Play.Do("click DeletePoint");
        // One click drops the copy's last point, (9, 8).
        Assert.Equal(new[] { "(1.00, 8.00)", "(3.00, 11.00)", "(7.00, 11.00)" }, Points(2));
        Play.Do("click DeletePoint");
        Play.Do("click DeletePoint");
        // At two points the curve goes and the last curve left is selected.
        Assert.Equal(2, Scenes.Curves.transform.childCount);
        Assert.Same(Curve(1).gameObject, Buttons.Target);
        Assert.Equal(1, Movements.Target_Index);
        // With curve 2 gone, curves 0 and 1 give 17 dots each again.
        Assert.Equal(34, Dots);

        // The only curve left keeps its two points.
        for (int i = 0; i < 6; i++)
            Play.Do("click DeletePoint");
        // Of the six clicks, three remove curve 1 (two deletions, then the removal at two points),
        // two bring curve 0 down to two points, and the last leaves it as it is.
        Assert.Equal(new[] { "(1.00, 8.00)", "(3.00, 11.00)" }, Points(0));
        Assert.Same(Curve(0).gameObject, Buttons.Target);
        // Two points sqrt(13) ≈ 3.61 apart: 2 × 3.61 = 7.21, so i runs 0..7 and 8 dots remain.
        Assert.Equal(8, Dots);
    }

    [Fact]
    public void Job07_MoveToggleShowsArrowsThatMoveTheWholeCurve()
    {
        Play.Do("click MoveCurve");
        // The arrows sit at (5, 8), midway between the curve's end points (1, 8) and (9, 8).
        Near(5, 8, Buttons.Cordinates.transform.position);
        Assert.Equal(Color.red, Scenes.MoveToggle.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color);

        Play.Do("drag 5 8 6 7");
        // Dragging the arrows by (1, -1) moves all four points by the same amount.
        Assert.Equal(new[] { "(2.00, 7.00)", "(4.00, 10.00)", "(8.00, 10.00)", "(10.00, 7.00)" }, Points(0));

        GameObject arrows = Buttons.Cordinates;
        Play.Do("click MoveCurve");
        // The second click destroyed the arrows, so the saved reference tests false.
        Assert.False(arrows);
        Assert.Equal(Color.white, Scenes.MoveToggle.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color);
    }

    [Fact]
    public void Job08_DraggedPointKeepsItsGrabOffsetAndSelectsItsCurve()
    {
        Play.Do("drag 16.2 6 17 7");
        // Grabbed at 16.2, 0.2 right of the point at 16, so the point lands 0.2 left of the
        // release at 17: (16.8, 7).
        Assert.Equal("(16.80, 7.00)", Points(1)[0]);
        Assert.Same(Curve(1).gameObject, Buttons.Target);
        Assert.Equal(1, Movements.Target_Index);
        // Curve 1 now spans about 7.2 instead of 8: the view was redrawn.
        Assert.Equal(32, Dots);
    }

    [Fact]
    public void Job09_HoverShowsOneArrowAtThePointAndTintsItGray()
    {
        GameObject point = Curve(0).GetChild(1).gameObject;
        Host.Send(point, "OnMouseEnter");
        Host.Frame();
        // FindObjectsOfType covers every active object, so exactly one PointArrow must exist in
        // the whole scene.
        Transform[] arrows = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == "PointArrow").ToArray();
        Assert.Single(arrows);
        Near(3, 11, arrows[0].position);
        Assert.Equal(Color.gray, point.GetComponent<Renderer>().material.color);
        Assert.Equal(Color.white, Curve(0).GetChild(0).GetComponent<Renderer>().material.color);

        Host.Send(point, "OnMouseExit");
        Host.Frame();
        // After the exit and one frame the arrow has been destroyed, so the saved reference tests
        // false.
        Assert.False(arrows[0].gameObject);
        Assert.Equal(Color.white, point.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void Job10_UpdateTrackBuildsTheTrackAndTogglesBackToEditing()
    {
        Play.Do("click MoveCurve");
        GameObject arrows = Buttons.Cordinates;
        Play.Do("click UpdateTrack");
        Transform[] lines = Children(Scenes.Lines.transform);
        // One line object per curve: curve 1's line has 17 positions, the same count as its dots,
        // and its collider holds exactly the 2D samples.
        Assert.Equal(2, lines.Length);
        Assert.Equal(17, lines[1].GetComponent<LineRenderer>().positionCount);
        Assert.Equal(Movements.GizmosPoints2d(Curve(1).gameObject), lines[1].GetComponent<EdgeCollider2D>().points);
        Assert.Equal(RigidbodyType2D.Dynamic, Scenes.Ball.GetComponent<Rigidbody2D>().bodyType);
        Assert.False(Scenes.MoveToggle.GetComponent<UnityEngine.UI.Toggle>().isOn);
        Assert.False(arrows);
        Assert.False(Scenes.PathContainer.activeSelf || Scenes.Curves.activeSelf);

        // The ball is moved away first, so the assertion after leaving simulation shows that it is
        // put back at (1, 9).
        Scenes.Ball.transform.position = new Vector3(3, 3);
        Play.Do("click UpdateTrack");
        Assert.Equal(0, Scenes.Lines.transform.childCount);
        Assert.True(Scenes.PathContainer.activeSelf && Scenes.Curves.activeSelf);
        Assert.Equal(RigidbodyType2D.Static, Scenes.Ball.GetComponent<Rigidbody2D>().bodyType);
        Near(1, 9, Scenes.Ball.transform.position);
    }

    [Fact]
    public void Job11_CartDrivesRightWhileSimulatingAndSnapsBack()
    {
        Play.Do("click UpdateTrack");
        Play.Do("frames 59");
        Near(170.4f, 0, Cart);
        Play.Do("click UpdateTrack");
        // Leaving simulation returns the cart to x = 170, whatever distance it drove.
        Near(170, 0, Cart);
    }

    [Fact]
    public void Job12_ContactScoresAndAFastBallHits()
    {
        Play.Do("click UpdateTrack");
        Play.Do("hit 171.6 3.4 5");
        // Speed 5 sets the Hit flag; the slow case below, at speed 2, does not.
        Assert.True(Scenes.Cart.GetComponent<Animator>().GetBool("Hit"));
        // h = 20*(171-165), vh = 20*(3-1-(-1)), shown as abs(20*h*vh).
        Assert.Equal("144000", Scenes.Score.text);
        Assert.Equal("120", Text(Scenes.Score, 0));
        Assert.Equal("60", Text(Scenes.Score, 1));
        // The third child mirrors the stored HighScore preference.
        Assert.Equal(PlayerPrefs.GetInt("HighScore", 0).ToString(), Text(Scenes.Score, 2));
    }

    [Fact]
    public void Job12_SlowBallLeftOfThePipeScoresWithoutAHit()
    {
        Play.Do("click UpdateTrack");
        Play.Do("hit 160.5 4 2");
        Assert.False(Scenes.Cart.GetComponent<Animator>().GetBool("Hit"));
        // 20 × 100 × 80 = 160000, with the two factors shown in children 0 and 1.
        Assert.Equal("160000", Scenes.Score.text);
        Assert.Equal("100", Text(Scenes.Score, 0));
        Assert.Equal("80", Text(Scenes.Score, 1));
    }

    [Fact]
    public void Job12_BestScoreKeepsTheHighestContact()
    {
        Play.Do("hit 200 10 5");
        Play.Do("hit 171 4 2");
        // The later contact scores 192000, so the stored high score stays at 2800000, which is
        // above it.
        Assert.Equal("192000", Scenes.Score.text);
        Assert.Equal(2800000, PlayerPrefs.GetInt("HighScore", 0));
        Assert.Equal("2800000", Text(Scenes.Score, 2));
    }

    [Fact]
    public void Job13_HitEndsTheRoundOnTheScoreBoardAndPlayReloads()
    {
        Play.Do("click UpdateTrack");
        Play.Do("hit 171.6 3.4 5");
        Play.Do("frames 82");
        Assert.True(Scenes.Cart.activeSelf);
        Play.Do("frames 2");
        // The cart is still shown 82 frames after the hit and hidden two frames later, when scene
        // 3 is loaded beside scene 1.
        Assert.False(Scenes.Cart.activeSelf);
        Assert.Equal(new[] { 1, 3 }, Host.LoadedScenes);
        Assert.Equal(0.09f, Scenes.Light.GetComponent<UnityEngine.Rendering.Universal.Light2D>().intensity);
        Assert.False(Scenes.Canvas.activeSelf);
        // The board repeats the contact score traced in the first Job12 test.
        Assert.Equal("144000", Scenes.BoardScore.text);

        GameObject oldGame = Scenes.Beizier;
        Play.Do("click ClickPlayONScoreBoard");
        // Play on the board unloads scene 3 and reloads scene 1: the old Beizier object is
        // destroyed and simulation starts off.
        Assert.Equal(new[] { 1 }, Host.LoadedScenes);
        Assert.False(oldGame);
        Assert.False(LineRender.Simulate);
    }

    [Fact]
    public void Job13_MissPastX177OffersATryAgainThatReturnsToEditing()
    {
        Play.Do("click UpdateTrack");
        Play.Do("frames 1060");
        Assert.False(Scenes.Cart.activeSelf);
        // Without any hit, 1060 frames carry the cart past x = 177, and scene 2 is loaded beside
        // scene 1.
        Assert.Equal(new[] { 1, 2 }, Host.LoadedScenes);

        Play.Do("click ClickTryAgain");
        Assert.Equal(new[] { 1 }, Host.LoadedScenes);
        Assert.False(LineRender.Simulate);
        Assert.True(Scenes.Cart.activeSelf && Scenes.Canvas.activeSelf);
        // The light returns to 1 from the 0.09 set at the end of a round.
        Assert.Equal(1, Scenes.Light.GetComponent<UnityEngine.Rendering.Universal.Light2D>().intensity);
    }

    [Fact]
    public void Job13_PastX177AfterAHitIsNoMiss()
    {
        Play.Do("click UpdateTrack");
        Play.Do("frames 1040");
        Play.Do("hit 176 3 5");
        Play.Do("frames 30");
        // A hit at x = 176 lets the cart pass 177 without hiding it or loading another scene.
        Assert.True(Cart.x > 177);
        Assert.True(Scenes.Cart.activeSelf);
        Assert.Equal(new[] { 1 }, Host.LoadedScenes);
    }

    [Fact]
    public void Job14_MenuAndSceneButtons()
    {
        Play.Do("click ONSimulation");
        Play.Do("frames 3");
        // Three frames are enough for the simulation button to be hidden.
        Assert.False(Scenes.SimulationButton.activeSelf);

        GameObject oldGame = Scenes.Beizier;
        Play.Do("click Reset");
        Assert.False(oldGame);
        Assert.True(Scenes.Beizier);
        Play.Do("click CallMENU");
        // Each of these buttons replaces the loaded scenes with a single build index: 0, then 1,
        // then 2.
        Assert.Equal(new[] { 0 }, Host.LoadedScenes);
        Play.Do("click CallPlayfromMenu");
        Assert.Equal(new[] { 1 }, Host.LoadedScenes);
        Play.Do("click LoadSceneSimulate");
        Assert.Equal(new[] { 2 }, Host.LoadedScenes);
        Play.Do("click Quit");
        // Quit only sets the flag, which the constructor clears for the next test.
        Assert.True(Host.QuitAsked);
    }

    [Fact]
    public void Job15_SimulationCameraApproachesThenSnapsRightOfTheCart()
    {
        Play.Do("click UpdateTrack");
        // 157 units away: one frame moves it 60/60 toward the cart.
        Near(14.1f, 8.755f, Camera);
        Assert.True(Scenes.Cart.GetComponent<Animator>().GetBool("Moving"));
        Play.Do("frames 200");
        // After 200 frames the camera no longer approaches but sits 14.2 right of the cart, to
        // three decimals.
        Assert.Equal(Cart.x + 14.2f, Camera.x, 3);
        Play.Do("click UpdateTrack");
        // Leaving simulation clears the cart's Moving flag.
        Assert.False(Scenes.Cart.GetComponent<Animator>().GetBool("Moving"));
    }

    [Fact]
    public void Job16_ScrollbarsPlaceTheCameraAndRightDragPansAgainstTheMouse()
    {
        Near(13.1f, 8.755f, Camera);
        string printed = Output("pan 100 -200");
        // A right drag of (100, -200) moves the camera against the mouse: x falls by 5.24 and y
        // rises by 3.502.
        Near(7.86f, 12.257f, Camera);
        Assert.Contains("cursor: grab cursor", printed);
        // The grab cursor is set during the drag and the arrow cursor is back once it ends.
        Assert.Equal("arrow cursor", Host.Cursor.name);
        // Key B prints the camera's position, rounded to two decimals.
        Assert.Contains("(7.86, 12.26, -10.00)", Output("key B"));
    }

    [Fact]
    public void Job16_WheelZoomsByFourPercentAndZoomOutStopsAt25()
    {
        Play.Do("axis Mouse ScrollWheel 1");
        Assert.Equal(9.6f, Zoom, 3);
        Play.Do("axis Mouse ScrollWheel -1");
        // From a size of 10, one step in gives 10 × 0.96 = 9.6 and one step out gives 9.6 × 1.04 =
        // 9.984; the axis stays at -1 for the frames that follow.
        Assert.Equal(9.984f, Zoom, 3);
        Play.Do("frames 30");
        float stopped = Zoom;
        // Held at -1, 24 steps of × 1.04 pass 25 (9.984 × 1.04^24 ≈ 25.6), and after that the size
        // does not grow.
        Assert.InRange(stopped, 25, 26);
        Play.Do("frames 5");
        Assert.Equal(stopped, Zoom);
    }

    [Fact]
    public void Job17_FollowCameraKeepsItsTargetAtZMinus10()
    {
        Play.Do("axis Vertical 1");
        Play.Do("frames 10");
        Vector3 player = Scenes.Player.transform.position;
        // Exact equality: the follow camera takes the player's x and y unchanged.
        Assert.Equal(new Vector3(player.x, player.y, -10), Scenes.FollowCamera.transform.position);
    }

    [Fact]
    public void Job18_PlayerTurnsWithHorizontalAndMovesAlongItsHeading()
    {
        Play.Do("axis Horizontal 1");
        Play.Do("axis Horizontal 0");
        // The single frame at Horizontal 1 turns z by -4/60 rad, that is -3.82 degrees.
        Assert.Equal(-3.82f, Scenes.Player.transform.eulerAngles.z, 2);
        // Each frame at Vertical 1 moves it along the heading; six units give an offset of 6 ×
        // (sin(4/60), cos(4/60)) ≈ (0.40, 5.987).
        Play.Do("axis Vertical 1");
        Play.Do("frames 59");
        // Six units along the heading turned 4/60 rad clockwise from +y.
        Near(40.4f, 10.987f, Scenes.Player.transform.position);
        // The speed parameter reads 1 while Vertical is held at 1.
        Assert.Equal(1, Scenes.Player.GetComponent<Animator>().GetFloat("speed"));
    }

    [Fact]
    public void Job19_CarFollowsItsCurveAndEntersAnotherAtItsNearerEnd()
    {
        Vector2[] samples = Movements.GizmosPoints2d(Curve(0).gameObject);
        // The car starts at curve 0's last sample, (9, 8).
        Near(9, 8, Scenes.Car.transform.position);
        Play.Do("axis Vertical 1");
        Play.Do("frames 30");
        // Held past the last sample, it turns back at once.
        Play.Do("axis Vertical -1");
        Assert.Equal(samples[15], (Vector2)Scenes.Car.transform.position);
        Play.Do("frames 120");
        Vector2 at = Scenes.Car.transform.position;
        int x = Array.IndexOf(samples, at);
        Assert.InRange(x, 1, 15);
        // Turned along its way back: it heads at the previous sample.
        Assert.InRange(Vector2.Angle(CarHeading, samples[x - 1] - samples[x]), 0, 10);

        Play.Do("axis Vertical 0");
        Play.Do("enter 1");
        // Entering curve 1 puts the car at its end nearer to the car, (16, 6); entering curve 0
        // again gives (9, 8).
        Near(16, 6, Scenes.Car.transform.position);
        Play.Do("enter 0");
        Near(9, 8, Scenes.Car.transform.position);

        // Entered at its end, Vertical 1 takes it back along a curve that now ends heading left.
        Play.Do("drag 9 8 -3 8");
        Play.Do("axis Vertical 1");
        samples = Movements.GizmosPoints2d(Curve(0).gameObject);
        x = Array.IndexOf(samples, (Vector2)Scenes.Car.transform.position);
        // The car sits on the second-to-last sample and heads away from the end.
        Assert.Equal(samples.Length - 2, x);
        Assert.InRange(Vector2.Angle(CarHeading, samples[x] - samples[x + 1]), 0, 10);
        Play.Do("axis Vertical -1");
        // Reversed, it faces from the second-to-last sample toward the end.
        Assert.InRange(Vector2.Angle(CarHeading, samples[^1] - samples[^2]), 0, 10);
    }

    [Fact]
    public void Job20_DigitFieldAcceptsOnlyDigits()
    {
        // The letter and the minus sign are rejected; the digits stay in order.
        Assert.Equal("427", Play.Type(new TMP_DigitValidator(), "4a2-7"));
    }

    [Fact]
    public void Job21_PhoneFieldFormatsTenDigits()
    {
        // The x is rejected, and the ten remaining digits are formatted with brackets, a space and
        // a dash.
        Assert.Equal("(555) 123-4567", Play.Type(new TMP_PhoneNumberValidator(), "555x1234567"));
    }

    [Theory]
    [InlineData("(55", '5', "(555) ")]
    [InlineData("(555) 12", '3', "(555) 123-")]
    [InlineData("(555", '1', "(555) 1")]
    [InlineData("(555)", '1', "(555) 1")]
    [InlineData("(555) 123", '4', "(555) 123-4")]
    [InlineData("(555) 123-4567", '8', "(555) 123-4567")]
    [InlineData("(555) 1", 'x', "(555) 1")]
    public void Job21_PhoneFieldReaddsSeparatorsRejectsLettersAndEndsAt14(string text, char typed, string expected)
    {
        // The character is typed at the end of the text; the validator may rewrite text and pos
        // itself.
        int pos = text.Length;
        char answer = new TMP_PhoneNumberValidator().Validate(ref text, ref pos, typed);
        Assert.Equal(expected, text);
        // Only the letter row expects the char 0; the full 14-character row leaves the text
        // unchanged but still expects the typed '8' back.
        Assert.Equal(typed == 'x' ? (char)0 : typed, answer);
    }
}
