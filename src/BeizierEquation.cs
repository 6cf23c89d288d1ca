using UnityEngine;

public class BeizierEquation : MonoBehaviour
{
    /// <summary>
    /// Evaluates the Bezier curve of the given control points at t, where t runs 0 to 1; the point
    /// count fixes the degree, so 4 points give a cubic.
    /// </summary>
    public Vector2 BEquation(Vector2[] point_Array, float t)
    {
        Vector2 point = new Vector2 (0,0);
        for (int i = 0; i < point_Array.Length; i++)
        {           
                point += point_Array[i]*BPolynomial((point_Array.Length-1),i,t);          
        }
        return point;
    }
    /// <summary>
    /// Binomial coefficient times t^i (1-t)^(n-i); the factorials are doubles, since 13! is past
    /// the int range.
    /// </summary>
    float BPolynomial(int n, int i, float t) //this is the bernstein polynomial
    {
        return (float)(Factorial(n)/(Factorial(i)*Factorial(n-i))) * Mathf.Pow(t,i) * Mathf.Pow(1-t,n-i);
    }
    double Factorial(int n)
    {
        double fact = 1;
        if(n>0)
        {
            for (int i = n; i>1; i--)
            {
                fact *= i;
            }
            return fact;
        }
        else
        {
            return 1;
        }
    }
}
