/*
 * UpdateTrack switches between editing and simulation. Entering simulation, it samples each curve
 * under BeizierCurves through BeizierMovements into a LinePrefab instance under LineC, using a
 * LineRenderer to draw it and an EdgeCollider2D for physics. It then makes the ball dynamic, turns
 * the move toggle off, and hides the editing objects. Leaving simulation restores the light,
 * Canvas, Rat and the editing objects, deletes the track lines, and makes the ball static again at
 * the position recorded in Start. Simulate is also read by CameraFollow and CameraScene2.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class LineRender : MonoBehaviour
{
    public GameObject BeizierCurves;
    public bool Simulate = false;
    Vector3[] Arry ;
    BeizierMovements Beizier_obj;
    GameObject Line;
    public GameObject LinePrefab;
    public GameObject Ball;
    public GameObject LineC;
    Vector3 BDefaultPos;
    GameObject PathCon;
    GameObject Coordinates;
    public GameObject Toggle;
    public GameObject SimulationButton;
    public GameObject Rat;
    public GameObject GlobalLight;

    public GameObject Canvas;
    
    void Start()
    {
        PathCon = GameObject.FindGameObjectWithTag("PathConatiner");
        // The ball's starting position is recorded so that each run resets it there, which
        // requires an object named "SimulatedBall".
        BDefaultPos = GameObject.Find("SimulatedBall").transform.position;
    }

    public void UpdateTrack()
    {
        Simulate = !Simulate;
        if (Simulate)
        {
            Debug.Log(1);
            Debug.Log(2);
            Beizier_obj = GetComponent<BeizierMovements>();
            Debug.Log(3);
            for (int i = 0; i < BeizierCurves.transform.childCount; i++)
            {
                GameObject BeizierCurve = BeizierCurves.transform.GetChild(i).gameObject;
                // The 3D and 2D arrays come from the same samples, so the drawn line and the
                // collider have the same points.
                Arry = Beizier_obj.GizmosPoints(BeizierCurve);
                Vector2[] Arry2 = Beizier_obj.GizmosPoints2d(BeizierCurve);
        
               Line = Instantiate(LinePrefab,Vector3.zero,Quaternion.identity);
                Line.transform.SetParent(LineC.transform);
                
                LineRenderer line = Line.GetComponent<LineRenderer>();
                line.positionCount = Arry.Length;
                line.SetPositions(Arry);
                Line.GetComponent<EdgeCollider2D>().points = Arry2;
            }
            Debug.Log(4);
            Ball.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            Debug.Log(5);
            Toggle.transform.GetComponent<UnityEngine.UI.Toggle>().isOn=false;
        Debug.Log(6);
        try
        {
            // The move arrows are removed, and the exception raised when none exist is ignored.
            Destroy(GetComponent<Buttons>().Cordinates.gameObject);
        }catch{}
        Debug.Log(7);
            // Hiding these during a run removes the preview dots and the draggable control points.
            PathCon.SetActive(false);
            BeizierCurves.SetActive(false);
        }else
        {
            GlobalLight.GetComponent<Light2D>().intensity = 1.0f;
            Canvas.SetActive(true);
            Rat.SetActive(true);
            Rat.GetComponent<PlayerMovement>().timeLeft = 1.4f;

            PathCon.SetActive(true);
            BeizierCurves.SetActive(true);
            // The track lines are destroyed at the end of the frame, and they are rebuilt on the
            // next entry into simulation.
            DeleteLines();                 
            Ball.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            Ball.transform.position = BDefaultPos;
        }
        
    }

    public void DeleteLines()
    {
        for (int i = 0; i < LineC.transform.childCount; i++)
        {
                 Destroy(LineC.transform.GetChild(i).gameObject);
        }
    }
}
