/*
 * Moves the object in tank style. The horizontal axis turns the heading theta (in radians) at
 * Sensitivity_rotation per second, and the vertical axis moves it forward or back along the
 * heading at speed. The sprite rotates to match, and the animator's "speed" gets the absolute
 * forward input.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
   public  float speed = 6.0f;
   public float Sensitivity_rotation = 4.0f;
   Vector2 Direction = new Vector2(0.0f,1.0f);
   float theta = 0.0f;
   public Animator Player_Animator;
   public SpriteRenderer spriteRenderer;
   void Start()
   {
       
   }
   float dt;
   Vector2 pos;
   Vector2 Vmove;
   // Update is called once per frame
   void Update()
   {
       dt = Time.deltaTime;
       pos = transform.position;
       
       Vector2 keyVals = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
       // Subtracting makes positive horizontal input turn the object clockwise.
       theta -=Sensitivity_rotation*dt*keyVals.x;
       RotateSprite(theta);
       Vmove = RotateVector(Direction,theta);

       

       Player_Animator.SetFloat("speed",Mathf.Abs(keyVals.y));
       pos += Vmove*keyVals.y*speed*dt;
       transform.position = pos;
   }
   void RotateSprite(float Angle)
   {
       // Converts radians to degrees for eulerAngles.
       transform.eulerAngles = new Vector3(0,0,Angle* 180/Mathf.PI);
   }

   Vector2 RotateVector(Vector2 Direction, float Angle)
   {
       // Rotates the heading by theta. For example, at theta = π/2, (0,1) becomes (-1,0).
       return new Vector2(Direction.x*Mathf.Cos(theta) - Direction.y*Mathf.Sin(theta),Direction.x*Mathf.Sin(theta) + Direction.y*Mathf.Cos(theta));
   }
}
