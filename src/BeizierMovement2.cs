/*
 * Samples Bezier curves whose control points are the child transforms of a given object, returning
 * points stepped evenly in the parameter t. GizmosPoints and GizmosPoints2d each fetch the
 * BeizierEquation component on the same object and read the control points through Point_Arry.
 * They then step t from 0 toward 1, with the number of steps set by BezierpointGap times the
 * straight distance between the first and last control points. Point_Arry_Collection applies
 * Point_Arry to every object in an array.
 */
using UnityEngine;

public class BeizierMovement2 : MonoBehaviour
{
    private BeizierEquation Beizier;
    public GameObject Arry_Holder;
    GameObject[] Arry;
    public float BezierpointGap;
    public int Target_Index = 0;
    public float Radius;
    Vector2[][] ArrayBeiziers;

    public void Start()
    {

    }

    public Vector3[] GizmosPoints(GameObject Obj)
    {           
            Beizier = GetComponent<BeizierEquation>();
            
            Vector2[] ArrayBeizier2;
            ArrayBeizier2 = Point_Arry(Obj);

            Vector2 PointBegin = ArrayBeizier2[0];
            Vector2 PointEnd = ArrayBeizier2[ArrayBeizier2.Length-1];

            // The sample count follows the straight end-to-end distance, not the curve length. For
            // example, a gap of 2 with endpoints 3 apart gives magnitude 6, an array of
            // (int)6.01+1 = 7, and t = 0, 1/6, ..., 1.
            float magnitude = BezierpointGap * (PointBegin - PointEnd).magnitude;
            Vector3[] Points = new Vector3[(int)(magnitude + 0.01) + 1];


            // The 0.01 slack adds a last index when magnitude falls just short of a whole number,
            // so the final t lands at or just past 1 and the array is sized for it; otherwise the
            // final t stays below 1.
            for(int i = 0; i - magnitude <= 0.01; i++)
            {
                // Coinciding endpoints give magnitude 0, so the loop runs once at t = 0 and
                // returns one point. Point_Arry must yield at least one point, since indices 0 and
                // Length-1 are read.
                float t = magnitude > 0 ? i/magnitude : 0;
                Vector3 Vec = Beizier.BEquation(ArrayBeizier2,t);
                Points[i] = Vec + new Vector3(0,0,-3);
            }
            return Points;
        
    }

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
                // Vec carries z = -3, but storing it in a Vector2 array drops z, so these points
                // stay in the plane.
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

    Vector2[] Point_Arry(GameObject Beizier_parent)
    {
        int count = Beizier_parent.transform.childCount;
        Vector2[] PointArray = new Vector2[count];
            //create array of animation points
        for (int k = 0; k<count ; k++)
        {
            // Only world x and y are kept, in sibling order, and that order is the control-point
            // order of the curve.
            PointArray[k] = new Vector2(Beizier_parent.transform.GetChild(k).position.x,Beizier_parent.transform.GetChild(k).position.y);
        }
        return PointArray;
    }
}
