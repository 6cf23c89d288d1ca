/*
 * Rebuilds the on-screen preview of every Bezier curve: dots sampled along each curve, plus handle
 * lines from its control points. DrawPath empties the container tagged "PathConatiner" and treats
 * each child of Arry_Holder as a curve whose own children are its control points. It spawns
 * PathPoints dots and PathPointsLines handles, colouring the curve at Target_Index with
 * listMaterials[0] and all others with listMaterials[1]. Start draws once, and Buttons and
 * Mouse_ObjectMoving call DrawPath again after every edit. GizmosPoints and GizmosPoints2d return
 * the same samples as arrays instead of scene objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class BeizierMovements : MonoBehaviour
{
    private BeizierEquation Beizier;
    public GameObject Arry_Holder;
    GameObject[] Arry;
    public float BezierpointGap;
    public int Target_Index = 0;
    public float Radius;
    Vector2[][] ArrayBeiziers;
    public GameObject PathPoints;
    public GameObject PathPointsLines;
    public bool UpdateBool = false;
    public List<Material> listMaterials;

    public Texture2D texture;

    public void Start()
    {
        DrawPath();
    }

    public void Update()
    {
        
    }

    public void DrawPath()
    {
        GameObject PathCon = GameObject.FindGameObjectWithTag("PathConatiner");
        for (int i = 0; i < PathCon.transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount and GetChild stay stable
            // while this loop runs.
            Destroy(PathCon.transform.GetChild(i).gameObject);
        }

        // Curves are taken in sibling order, so index j here matches the sibling index that
        // Buttons and Mouse_ObjectMoving store in Target_Index.
        Arry = new GameObject[Arry_Holder.transform.childCount];

        for (int i = 0; i < Arry_Holder.transform.childCount; i++)
        {
            Arry[i] = Arry_Holder.transform.GetChild(i).gameObject;
        }

        Beizier = GetComponent<BeizierEquation>();

        ArrayBeiziers = Point_Arry_Collection(Arry);

        for (int j = 0; j < ArrayBeiziers.Length; j++)
        {
            Vector2 PointBegin = ArrayBeiziers[j][0];
            Vector2 PointEnd = ArrayBeiziers[j][ArrayBeiziers[j].Length-1];

            // Dot density follows the end-to-end distance times BezierpointGap; if the endpoints
            // coincide, magnitude is 0 and only one dot is placed, at the first point.
            float magnitude = BezierpointGap * (PointBegin - PointEnd).magnitude;


            // This uses the same stepping as GizmosPoints: magnitude+1 dots when magnitude is a
            // whole number, and one dot at the first control point when magnitude is 0.
            for(int i = 0; i - magnitude <= 0.01; i++)
            {
                float t = magnitude > 0 ? i/magnitude : 0;
                Vector3 vec = Beizier.BEquation(ArrayBeiziers[j],t);                

                    // Dots sit at z = -3, the same depth that Convert2dTo3d gives the handle
                    // lines.
                    GameObject  p1  =   Instantiate(PathPoints,vec + new Vector3(0,0,-3),Quaternion.identity);
                    p1.transform.SetParent(PathCon.transform);
                    // The two-argument Vector3 constructor sets the z scale to 0, and x and y to
                    // Radius.
                    p1.transform.localScale = new Vector3(Radius,Radius);
                    
            }
                //creates adjacent lines between the points
                GameObject  line1  =   Instantiate(PathPointsLines,Vector3.zero,Quaternion.identity);
                line1.transform.SetParent(PathCon.transform);
                // line1 joins the first control point to the second, and line2 joins the last to
                // the second-to-last. Every curve therefore needs at least two points, which
                // Buttons.DeletePoint preserves.
                line1.GetComponent<LineRenderer>().SetPosition(0,Convert2dTo3d(ArrayBeiziers[j][0]));
                line1.GetComponent<LineRenderer>().SetPosition(1,Convert2dTo3d(ArrayBeiziers[j][1]));

                GameObject  line2  =   Instantiate(PathPointsLines,Vector3.zero,Quaternion.identity);
                line2.transform.SetParent(PathCon.transform);
                line2.GetComponent<LineRenderer>().SetPosition(0,Convert2dTo3d(ArrayBeiziers[j][ArrayBeiziers[j].Length-1]));
                line2.GetComponent<LineRenderer>().SetPosition(1,Convert2dTo3d(ArrayBeiziers[j][ArrayBeiziers[j].Length-2]));

                //implementation of point lines attached to actual curve
                if (ArrayBeiziers[j].Length > 4)
                {
                    // Each interior control point i (from 2 to Length-3) is joined to the curve
                    // point at t = (i-1)/(Length-3). For example, 6 points give i = 2 and 3, at t
                    // = 1/3 and 2/3. With 4 points or fewer only the end handles are drawn.
                    for (int i = 2; i < ArrayBeiziers[j].Length - 2; i++)
                    {
                        GameObject line =   Instantiate(PathPointsLines,Vector3.zero,Quaternion.identity);
                        line.transform.SetParent(PathCon.transform);
                        line.GetComponent<LineRenderer>().SetPosition(0,Convert2dTo3d(ArrayBeiziers[j][i]));
                        line.GetComponent<LineRenderer>().SetPosition(1,Convert2dTo3d(Beizier.BEquation(ArrayBeiziers[j],((i-1f)/(ArrayBeiziers[j].Length-3f)))));

                        // The selected curve takes listMaterials[0] and every other curve takes
                        // listMaterials[1], so the list needs at least two entries.
                        if (Target_Index == j)
                        {
                            //green
                            line.GetComponent<LineRenderer>().material = listMaterials[0];
                        }
                        else
                        {
                            //red
                            line.GetComponent<LineRenderer>().material = listMaterials[1];
                        }
                    }
                    
                }
                // The end handles get the same selected/unselected colouring as the interior
                // lines.
                if (Target_Index == j)
                {
                    //green
                    line1.GetComponent<LineRenderer>().material = listMaterials[0];
                    line2.GetComponent<LineRenderer>().material = listMaterials[0];
                }else
                {
                    //red
                    line1.GetComponent<LineRenderer>().material = listMaterials[1];
                    line2.GetComponent<LineRenderer>().material = listMaterials[1];
                }
            
            
        }
    }

    Vector3 Convert2dTo3d(Vector2 Vec)
    {
        // Lifts a 2D point to z = -3, matching the depth of the dots.
        return new Vector3(Vec.x,Vec.y,-3);
    }

    /// <summary>
    /// LineRender calls this to get the 3D points for the simulated track's LineRenderer, using the
    /// same stepping as DrawPath.
    /// </summary>
    public Vector3[] GizmosPoints(GameObject Obj)
    {           
            Beizier = GetComponent<BeizierEquation>();
            
            Vector2[] ArrayBeizier2;
            ArrayBeizier2 = Point_Arry(Obj);

            Vector2 PointBegin = ArrayBeizier2[0];
            Vector2 PointEnd = ArrayBeizier2[ArrayBeizier2.Length-1];

            float magnitude = BezierpointGap * (PointBegin - PointEnd).magnitude;
            Vector3[] Points = new Vector3[(int)(magnitude + 0.01) + 1];


            for(int i = 0; i - magnitude <= 0.01; i++)
            {
                float t = magnitude > 0 ? i/magnitude : 0;
                Vector3 Vec = Beizier.BEquation(ArrayBeizier2,t);
                Points[i] = Vec + new Vector3(0,0,-3);
            }
            return Points;
        
    }

    /// <summary>
    /// This returns the same samples as GizmosPoints with z dropped, and LineRender feeds them to
    /// EdgeCollider2D. Both methods return matching point counts.
    /// </summary>
    public Vector2[] GizmosPoints2d(GameObject Obj)
    {           
            Beizier = GetComponent<BeizierEquation>();
            
            Vector2[] ArrayBeizier2;
            ArrayBeizier2 = Point_Arry(Obj);

            Vector2 PointBegin = ArrayBeizier2[0];
            Vector2 PointEnd = ArrayBeizier2[ArrayBeizier2.Length-1];

            float magnitude = BezierpointGap * (PointBegin - PointEnd).magnitude;
            Vector2[] Points = new Vector2[(int)(magnitude + 0.01) + 1];


            for(int i = 0; i - magnitude <= 0.01; i++)
            {
                float t = magnitude > 0 ? i/magnitude : 0;
                Vector3 Vec = Beizier.BEquation(ArrayBeizier2,t);
                Points[i] = Vec + new Vector3(0,0,-3);
            }
            return Points;
        
    }

    Vector2[][] Point_Arry_Collection(GameObject[] Arry)
    {
        Vector2[][] ArrayBeiziers = new Vector2[Arry.Length][]; 
        for (int i = 0; i<Arry.Length ; i++)
        {
            ArrayBeiziers[i] = Point_Arry(Arry[i]);
        }
        return ArrayBeiziers;
    }

    /// <summary>
    /// Children are read in sibling order, so reordering them in the hierarchy reorders the control
    /// points.
    /// </summary>
    Vector2[] Point_Arry(GameObject Beizier_parent)
    {
        int count = Beizier_parent.transform.childCount;
        Vector2[] PointArray = new Vector2[count];
            //create array of animation points
        for (int k = 0; k<count ; k++)
        {
            PointArray[k] = new Vector2(Beizier_parent.transform.GetChild(k).position.x,Beizier_parent.transform.GetChild(k).position.y);
        }
        return PointArray;
    }
}
