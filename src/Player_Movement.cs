using UnityEngine;

/// <summary>
/// Moves the player along the sampled points of curve Target; t is a fractional index into those
/// points.
/// </summary>
public class Player_Movement : MonoBehaviour
{
    //Reference to the BEIER script which have beizier parameters
    public BeizierMovements Beizier;
    public Vector2[] Arry;   //Array to represent Segmented Beizier Curves
    public GameObject Target;//Target denotes Trigger collider on which player car currently resides.
    public Animator Player_Animator;
    //Used to identify weather the motiya is attached on upper or lower curve
    public int TranslateSign=1,TranslationSign_UPDown=1;
    public float speed=6;
    //Storing angular informations
    Vector2 Direction = new Vector2(0,1);
    public float theta=0;
    //Index of segmented points (t is array index)
    public float t=20;
    // Start is called before the first frame update
    void Start()
    {
        //Array initialization 
        Arry = Beizier.GizmosPoints2d(Target);
        t = 20;
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
        //Dectecting which trigger zone are we crrently in.
        Debug.Log(Vector2.SignedAngle(new Vector2  (0,1),new Vector2(1,0)));
        if (collision.gameObject != Target)
        {
            Target = collision.gameObject;
            Debug.Log("Hit detected");
            // +1 starts at the first point, -1 at the last, and 0 (equal distances) leaves t where
            // it was.
            TranslateSign = DetectingTranslateSign(collision.gameObject);
            //On which diection to move
            float Input_UpDown = Input.GetAxis("Vertical");
            Vector2[] arry = Beizier.GizmosPoints2d(Target);
            if (TranslateSign < 0) { t = arry.Length - 1; }
            else if(TranslateSign>0) { t = 0; }
            
            if (Input_UpDown<0)
            {
                TranslationSign_UPDown = -1;
            }
            else if(Input_UpDown>0)
            {
                TranslationSign_UPDown = 1;
            }
        }
        
    }
    /// <summary>
    /// Returns 1 when the entry turn and horizontal input have opposite signs, otherwise -1,
    /// including zero input. Needs at least two points on G.
    /// </summary>
    int DetectingTurns(GameObject G)
    {
        int TranslateSign = DetectingTranslateSign(G);
        Vector2[] arry = Beizier.GizmosPoints2d(G);
        int indx = 0;
        if (TranslateSign < 0) { indx = arry.Length - 1; }
        else if (TranslateSign > 0) { indx = 0; }
        Vector2 CurrentDir = arry[indx + TranslateSign] - arry[indx];
        float TurnAngle = Vector2.SignedAngle(MovingDirection_Vec, CurrentDir);
        if(TurnAngle * Input.GetAxis("Horizontal")<0)
        {
            return 1;
        }
        else
        {
            return -1;
        }

    }
    /// <summary>
    /// Compares the distance to G's first and last child: closer to the last gives -1, closer to
    /// the first gives +1.
    /// </summary>
    int DetectingTranslateSign(GameObject G)
    {
        float dist1 = (G.transform.GetChild(0).transform.position - transform.position).magnitude;
        float dist2 = (G.transform.GetChild(G.transform.childCount-1).transform.position - transform.position).magnitude;
        if(dist1>dist2)
        {
            return -1;
        }
        else if(dist1<dist2)
        {
            return 1;
        }

        return 0;
    }
    int TransalationSign_UPDOWN()
    {
        float Input_UpDown = Input.GetAxis("Vertical");
        if (Input_UpDown > 0)
        {
            return 1;
        }
        else if(Input_UpDown<0)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }


    //some vectors related to translation 
    float dt;
    Vector2 pos, Vmove;
    public int x;
    public Vector2 MovingDirection_Vec ;
    // Update is called once per frame
    void Update()
    {
        dt = Time.deltaTime;
        pos = transform.position;
        // Axis of input
        Vector2 V = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        //Setting Speed parameters
        Player_Animator.SetFloat("speed", Mathf.Abs(V.y));
        //calculation arrays of various points
        Arry = Beizier.GizmosPoints2d(Target);
        int steps = Arry.Length;
        // Uses last frame's x, clamped so index + 1 stays a valid point.
        int index = Mathf.Clamp(x, 0, steps - 2);
        try
        {
            // Divides by segment length so on-screen speed stays even: speed 6 on a 0.5 long
            // segment gives 6 indices per second. An exception here falls back to the catch, which
            // ignores TranslateSign.
            float AnimationSpeed = speed * 0.5f /(Arry[index + 1] - Arry[index]).magnitude;
            if (TranslateSign > 0)
            {
                t = t + TranslationSign_UPDown * V.y * dt * AnimationSpeed;

            }
            else if (TranslateSign < 0)
            {
                t = t - TranslationSign_UPDown * V.y * dt * AnimationSpeed;

            }

        }
        catch
        {
            t = t + TranslationSign_UPDown * V.y * dt * (speed);
            
        }

        // t itself is clamped too, so input held past either end does not carry it beyond the array.
        t = Mathf.Clamp(t, 0, Arry.Length - 1);
        x = (int)t;
        //Clamoing to set limits
        x = Mathf.Clamp(x, 0, Arry.Length - 1);
        pos = Arry[x];
        transform.position = pos;
       
        try
        {
            // Zero when x has not moved past index this frame.
            MovingDirection_Vec = Arry[x] - Arry[index];
            
        }
        catch
        {
        }
        //Rotating 
        if (TranslateSign * TranslationSign_UPDown * V.y > 0)
        {
            theta = Vector2.SignedAngle(Direction, Arry[index + 1] - Arry[index]);
        }
        else if (TranslateSign * TranslationSign_UPDown * V.y < 0)
        {
            
            theta = 180+Vector2.SignedAngle(Direction, Arry[index + 1] - Arry[index]);

        }
        // Converted to radians and back in RotateSprite, so the z angle ends up equal to theta in
        // degrees.
        RotateSprite(theta * Mathf.PI / 180);

    }
    void RotateSprite(float Angle)
    {
        transform.eulerAngles = new Vector3(0, 0, Angle*180/Mathf.PI);
    }
    Vector2 RotateVector(Vector2 Direction,float Angle)
    {
        return new Vector2(Direction.x * Mathf.Cos(theta) - Direction.y * Mathf.Sin(theta),
             Direction.x * Mathf.Sin(theta) + Direction.y * Mathf.Cos(theta));
    }

}
