using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cart that drives right while the simulation runs, snaps back to its spawn when it stops, and
/// ends the round on a hit or on leaving the screen.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    //Game object
    Vector3 pos,ipos;
    GameObject Beizier;
    Animator Anim;
    public GameObject floor;
    // Start is called before the first frame update
    void Start()
    {
        //Initializing stuff at start
        Anim = GameObject.FindGameObjectWithTag("Motiya").GetComponent<Animator>();
        pos = transform.position;
        ipos = transform.position;
        Beizier = GameObject.FindGameObjectWithTag("Beizier");
    }
    //Scoring
    public List<int> l = new List<int>();
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //Determing whether collision occurs b/w moita or ball
        GameObject SimBALL = GameObject.FindGameObjectWithTag("SimulatedBall");
        if (collision.gameObject == SimBALL)
        {
            Debug.Log(SimBALL.GetComponent<Rigidbody2D>().velocity.magnitude);
            // Only a ball faster than 3 units per second counts as a hit, but any contact still
            // overwrites the score below.
            if (SimBALL.GetComponent<Rigidbody2D>().velocity.magnitude > 3)
            {
                Debug.Log("Collision OCcured");
                Anim.SetBool("Hit", true);
            }
        }
        //counstructing score
        l.Clear();
        // Positions are truncated to whole units first: contact x 12.7 with Pipe at 2.3 gives
        // 20*(12-2) = 200.
        int h = 20*((int)collision.transform.position.x-(int)GameObject.Find("Pipe").transform.position.x);
        // Height is taken one unit above the floor: contact y 4.8 with floor at 0 gives 20*(4-1-0)
        // = 60.
        int vh = 20*((int)collision.transform.position.y-1-(int)floor.transform.position.y);
        l.Add(h);l.Add(vh);
    }
    public float speed = 0.4f;
    public float timeLeft = 1.4f ;
    // Update is called once per frame
    void Update()
    {
        //timer for car to vanish from screen
        if (Anim.GetBool("Hit"))
        {
            // timeLeft is never restored here, so it sets the delay between the hit and the score
            // board.
            timeLeft -= Time.deltaTime;
            if (timeLeft < 0)
            {
                gameObject.SetActive(false);
                //method to call scorecard page
                Beizier.GetComponent<SceneManagement>().CallScoreBoard();
            }
        }
        //checks whether simulation started or not
        if (Beizier.GetComponent<LineRender>().Simulate)
        {
            pos += new Vector3(speed, 0, 0) * Time.deltaTime;
            transform.position = pos;
        }
        else 
        {
            // Restoring the spawn position whenever the simulation is off makes each run start
            // from the same place.
            pos = ipos;
            transform.SetPositionAndRotation(pos,Quaternion.identity);
        }
        
        // Passing x 177 without a hit is the miss condition.
        if (transform.position.x > 177 && Anim.GetBool("Hit")==false) 
        {
            //checks wether task is succesfullly completed
            gameObject.SetActive(false);
            Beizier.GetComponent<SceneManagement>().CallTryAgainScene();
        }
    }
}
