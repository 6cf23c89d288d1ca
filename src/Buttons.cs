/*
 * Handles UI buttons that edit curves. They can append a point to the selected curve (Target), add
 * a curve, delete the last point or a whole curve, toggle the move arrows (Cordinates), or load
 * scene 2. Each edit that changes curves ends with BeizierMovements.DrawPath on the same object to
 * refresh the preview. Target_Index is set from Target's sibling index so that the preview colours
 * the selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Buttons : MonoBehaviour
{
    public GameObject Target;
    public GameObject Arrows;
    public GameObject BeizierCurvePrefab;
    public GameObject Point_Prefab;

    public GameObject BeizierCurveParent;
    public GameObject ToogleMove;
    public GameObject Cordinates;

    public void AddPoint()
    {
        //get last child
        GameObject Last_Point = Target.transform.GetChild(Target.transform.childCount-1).gameObject;

        //Instantiate and get 1st point after last
        GameObject Temp_Point = Instantiate(Point_Prefab);
        // The point is spawned under a temporary copy and then reparented under Target without
        // keeping its world position. It is placed 1 unit up and right of the old last point and
        // becomes the curve's new end point. Target must already have a child.
        GameObject New_Point = Instantiate(Point_Prefab,Temp_Point.transform,false);
        New_Point.transform.SetParent(Target.transform,false);
        New_Point.transform.position = Last_Point.transform.position+new Vector3(1,1,0);

        Destroy(Temp_Point);

        GetComponent<BeizierMovements>().DrawPath();
    }

    public void AddCurve()
    {
        //instantiate a temporary curve to copy the new one under
        GameObject Temp_Curve = Instantiate(BeizierCurvePrefab);
        // The new curve starts at the current Target's position and is appended under
        // BeizierCurveParent, where SetParent keeps its world position. It then becomes the
        // selection.
        GameObject New_Curve = Instantiate(BeizierCurvePrefab,Temp_Curve.transform,true);
        New_Curve.transform.position = Target.transform.position;
        New_Curve.transform.SetParent(BeizierCurveParent.transform);
        Target = New_Curve;

        GetComponent<BeizierMovements>().Target_Index = Target.transform.GetSiblingIndex();

        Destroy(Temp_Curve);

        GetComponent<BeizierMovements>().DrawPath();
    }

    public void DeletePoint()
    {
        // At two points the whole curve is removed instead of a point, so no curve is left with
        // fewer than two points, which the handle lines need; the only curve left is kept.
        if (Target.transform.childCount == 2)
        {
            if (Target.transform.parent.childCount == 1) { return; }
            GameObject del = Target;
            // Detaching before the deferred Destroy keeps the doomed curve out of the GetChild
            // lookup below.
            del.transform.parent = null;
            Destroy(del);

            GameObject BCurves = GameObject.FindGameObjectWithTag("BeizierCurves");
            // The last remaining curve under "BeizierCurves" becomes the new selection.
            Target = BCurves.transform.GetChild(BCurves.transform.childCount-1).gameObject;
            Debug.Log(Target);

            GetComponent<BeizierMovements>().Target_Index = Target.transform.GetSiblingIndex();
            
            try
            {
                // Any exception from moving the Cordinates object, such as when it has not been
                // created, is ignored.
                Cordinates.transform.position = Target.transform.position;
            }catch{}
            
        }else
        {
            GameObject del = Target.transform.GetChild(Target.transform.childCount-1).gameObject;
            // Detaching removes the point from Target's children at once, so the DrawPath below no
            // longer counts it.
            del.transform.parent = null;
            Destroy(del);
        }

        GetComponent<BeizierMovements>().DrawPath();
    }

    public void LoadSceneSimulate()
    {
        SceneManager.LoadScene(2);
    }

    public void MoveCurve()
    {
        // When the toggle is on, move arrows are spawned at the selected curve and the toggle's
        // first child image turns red. When it is off, the arrows are destroyed and the image
        // turns white.
        if (ToogleMove.GetComponent<Toggle>().isOn)
        {
            Cordinates = Instantiate(Arrows);
            Cordinates.transform.position = Target.transform.position;
            ToogleMove.GetComponent<Toggle>().transform.GetChild(0).GetComponent<Image>().color = Color.red;

            GetComponent<BeizierMovements>().DrawPath();
        }else
        if (!ToogleMove.GetComponent<Toggle>().isOn)
        {
            Destroy(Cordinates);
           ToogleMove.GetComponent<Toggle>().transform.GetChild(0).GetComponent<Image>().color = Color.white;

           GetComponent<BeizierMovements>().DrawPath();
        }
        
    }


    void Start()
    {
        
    }

    void Update()
    {
        
    }

    
}
