/*
 * Makes an object draggable with the mouse. Hovering tints it gray and sets entered, pressing
 * stores the offset between the object and the cursor, and dragging keeps that offset and redraws
 * the curve preview. When the grandparent is tagged "BeizierCurves", the object is a control
 * point: it sets PointArrow's dragging flags, and dragging it selects its curve in Buttons and
 * BeizierMovements. Dragging an object tagged "Cordinates" moves the whole selected curve.
 */
using UnityEngine;

public class Mouse_ObjectMoving : MonoBehaviour
{
    Renderer render;
    Vector3 Moffset;
    int entered;
    Transform Targeted_Obj;
    GameObject Target;
    
    void Start()
    {
        render = GetComponent<Renderer>();
        Target = GameObject.FindGameObjectWithTag("Beizier");
        Targeted_Obj = transform;
    }

    Vector3 GetMouseSpacePos()
    {
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
    void OnMouseDown()
    {
        try
        {
                        // A top-level object has a null parent, so the tag read throws. The catch
                        // then skips this block, and the same holds in the other handlers.
                        if (transform.parent.parent.tag=="BeizierCurves")
            {
                        Debug.Log("Dragging");
                        
                        GetComponent<PointArrow>().dragging = true;
                   
             }
        }catch{}
        

        // The offset is only captured after OnMouseEnter, otherwise Moffset keeps its previous
        // value.
        if (entered == 1)
        {
           Moffset = transform.position - GetMouseSpacePos();
        }
        
    }

    void OnMouseUp()
    {
        try
        {
                        if (transform.parent.parent.tag=="BeizierCurves")
            {
                        Debug.Log("DraggingStop");
                        GetComponent<PointArrow>().dragging = false;
             }
        }catch{}    
        
    }

    void OnMouseEnter()
    {
        
        
        try
        {
                        if (transform.parent.parent.tag=="BeizierCurves")
            {
        GetComponent<PointArrow>().dragging2 = true;
             }
        }catch{}
        entered = 1;
        render.material.color = Color.gray;
    }

    void OnMouseExit()
    {
try
        {
                        if (transform.parent.parent.tag=="BeizierCurves")
            {
        GetComponent<PointArrow>().dragging2 = false;
             }
        }catch{}
        entered = 0;
        render.material.color = Color.white;
    }

    void OnMouseDrag()
    {
        transform.position = Getpos();
                Target.GetComponent<BeizierMovements>().DrawPath();
                try
                {
                    // For this branch the grandparent's name, not its tag, must be
                    // "BeizierCurves".
                    if(transform.parent.transform.parent.name == "BeizierCurves")
                    {
                        Target.GetComponent<Buttons>().Target = transform.parent.gameObject;
                        Target.GetComponent<BeizierMovements>().Target_Index = transform.parent.GetSiblingIndex();

                        // The arrows move to the position of the control point's own curve, found
                        // by its sibling index.
                        Target.GetComponent<Buttons>().Cordinates.transform.position = GameObject.FindGameObjectWithTag("BeizierCurves").transform.GetChild(transform.parent.GetSiblingIndex()).position;
                    }
                
                }catch{}

                try
                {
                    if (transform.tag == "Cordinates")
                    {
                        // Moving the selected curve to the arrows needs a second DrawPath, because
                        // the first one ran before the curve moved.
                        Target.GetComponent<Buttons>().Target.transform.position = transform.position;
                        Target.GetComponent<BeizierMovements>().DrawPath();
                    }
                       
                    
                }catch{}
    }

    Vector3 Getpos()
    {
        return GetMouseSpacePos() + Moffset;
    }

    void Update()
    {
        
    }
}
