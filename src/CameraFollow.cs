/*
 * While LineRender.Simulate is true, moves the camera horizontally after Target and sets the
 * "Moving" parameter on the Animator tagged "Motiya". When Simulate is false, it clears "Hit"
 * instead. Start must find both the "Motiya" and "Beizier" tags.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private Animator Anim;
    public GameObject Target;
    bool Simulation;
    Vector3 Initial_Pos;
    GameObject Beizier;

    List<GameObject> list;
    void Start()
    {
        Anim = GameObject.FindGameObjectWithTag("Motiya").GetComponent<Animator>();
        Initial_Pos = transform.position;
        Beizier = GameObject.FindGameObjectWithTag("Beizier");
    }

    void Update()
    {
        Simulation = Beizier.GetComponent<LineRender>().Simulate;
        Anim.SetBool("Moving",Simulation);

        if (Simulation)
        {
            Vector3 Old_Pos = transform.position;
            // Within 15 units in x, the camera snaps to Target's x plus 14.2 and keeps its own y
            // and z. Farther away, it closes in at 60 units per second. For example, camera x 0
            // and target x 40 give Sign(-40)*-1 = +1, so the camera moves right.
            if (Mathf.Abs(transform.position.x - Target.transform.position.x)<15)
            {
                transform.position = new Vector3(Target.transform.position.x,Old_Pos.y,Old_Pos.z) + new Vector3(14.2f,0,0);
            }else
            {
                transform.position += new Vector3(Time.deltaTime*60*Mathf.Sign(transform.position.x - Target.transform.position.x)*-1,0,0);
            }
            
        }else
        {
            Anim.SetBool("Hit",false);
        }   
    }
}
