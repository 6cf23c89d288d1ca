/*
 * Controls the editing view. Two UI scrollbars give values in 0..1 that map linearly onto the
 * Min/Max ranges of the camera position. A right-button drag rewrites the scrollbar values, and
 * the scroll wheel zooms the orthographic size. The cursor uses Texture_l[1] when idle and
 * Texture_l[0] while dragging. Update zooms, handles press, release and drag, and then reads the
 * scrollbars, so a drag shows in the position in the same frame. The position is applied only
 * while LineRender.Simulate is false.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraScene2 : MonoBehaviour
{
    public Camera Cam;
    public float Max_X = 52.40f;
    public float Min_X = 0.0f;
    public float Max_Y = 17.51f;
    public float Min_Y = 0.0f;

    public GameObject Target_x,Target_y;
    float value_x,value_y;
    float value_xx,value_yy;
    Vector2 Vec_x_y;
    Vector3 Mouse_Button_Down_pos;
    bool RightButtonPressed;
    Vector3 RightButtonPressed_pos;
    
    public List<Texture2D> Texture_l;
    void Start()
    {
        Cursor.SetCursor(Texture_l[1],Vector2.zero,CursorMode.ForceSoftware);
    }

    void Update()
    {
       Magnification();
       Down();
       Up();
       MouseDrag();

       value_x = Target_x.GetComponent<UnityEngine.UI.Scrollbar>().value;
       value_y = Target_y.GetComponent<UnityEngine.UI.Scrollbar>().value;

       // For example, with the default limits, value_x 0.5 maps to x = 26.2 and value_y 1 maps to
       // y = 17.51.
       Vector3 Cam_pos = new Vector3(Min_X + value_x*(Max_X-Min_X),Min_Y + value_y*(Max_Y-Min_Y),transform.position.z);

       if(!GameObject.FindGameObjectWithTag("Beizier").GetComponent<LineRender>().Simulate)
       {
         if  (Input.GetKeyDown(KeyCode.B))
                 {
                     Debug.Log("C");
                     Debug.Log(Camera.main.transform.position);
                 }
   
                 transform.position = Cam_pos;
                 
        }
        
       
    }

    void Down()
    {
        if (Input.GetMouseButtonDown(1))
        {
            Mouse_Button_Down_pos = Input.mousePosition;
            RightButtonPressed_pos = Input.mousePosition;
            // value_xx and value_yy still hold the scrollbar values that MouseDrag read last
            // frame, and they become the baseline for this drag.
            Vec_x_y.x = value_xx;
            Vec_x_y.y = value_yy;
            RightButtonPressed = true;
                   
            Cursor.SetCursor(Texture_l[0],Vector2.zero,CursorMode.ForceSoftware);
        }

    }

    void Up()
    {
        if (Input.GetMouseButtonUp(1))
        {
            RightButtonPressed = false;
            Cursor.SetCursor(Texture_l[1],Vector2.zero,CursorMode.ForceSoftware);
        }

    }

    void MouseDrag()
    {
        value_xx = Target_x.GetComponent<UnityEngine.UI.Scrollbar>().value;
        value_yy = Target_y.GetComponent<UnityEngine.UI.Scrollbar>().value;
        // Because k is negative, moving the mouse right lowers the scroll value, so the view moves
        // opposite to the mouse. 1000 pixels spans the full range, and Clamp keeps the value in
        // [0,1].
        float k = -0.001f;
        if (RightButtonPressed)
        {
            value_xx = k*(Input.mousePosition-RightButtonPressed_pos).x + Vec_x_y.x; 
            
            value_xx = Mathf.Clamp(value_xx,0,1);

            value_yy = k*(Input.mousePosition-RightButtonPressed_pos).y + Vec_x_y.y;
            value_yy = Mathf.Clamp(value_yy,0,1);
            Target_x.GetComponent<UnityEngine.UI.Scrollbar>().value = value_xx;
            Target_y.GetComponent<UnityEngine.UI.Scrollbar>().value = value_yy;
        }
    }

    void ClampCam()
    {                     
                         
       
    }

    void Magnification()
    {
        float t = 0.2f;
        if (Input.GetAxis("Mouse ScrollWheel")>0.0f)
        {
            // Each notch changes the size by 0.2*size/5, which is 4%. Zooming in has no lower
            // limit. Zooming out only happens below 25, so the size can end one step above it, for
            // example 24.96 becomes 25.9584.
            Cam.orthographicSize -= t*(Cam.orthographicSize/5); 
        }else if(Input.GetAxis("Mouse ScrollWheel")<0.0f)
        {
            if (Cam.orthographicSize < 25.0f)
            {
                Cam.orthographicSize += t*(Cam.orthographicSize/5);
            }
        }
    }
}
