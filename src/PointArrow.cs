using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// While dragging2 is set, keeps a single arrow at this object's position; it is destroyed once
/// dragging2 clears.
/// </summary>
public class PointArrow : MonoBehaviour
{
    GameObject arrow;
    public bool dragging = false;
    public bool dragging2 = false;
    public GameObject ArrowPrefab;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    List<GameObject> arrows = new List<GameObject>();
    // Update is called once per frame
    void Update()
    {
        //Whenever dragging ball spwan the linear arrow
        if (dragging2)
        {
            // The list holds at most one arrow, so only one is spawned per drag.
            if (arrows.Count == 0)
            {
                arrow = Instantiate(ArrowPrefab, Vector3.zero, Quaternion.identity);
                arrow.transform.position = transform.position;
                arrows.Add(arrow);
            }
            else if (arrows.Count==1)
            {
                arrow.transform.position = transform.position;
            }
        }
        //Whenever not dragging destroy the linear arrow
        else
        {
            // A destroyed object tests false, so the arrow is removed once per drag end.
            if(arrow)
            {
                arrows.Clear();
                Destroy(arrow);
            }
            
            
        }
    }
}
