/*
 * Places a rotation gizmo on a chosen object, sized from the object's largest mesh extent, and
 * follows the object's position and rotation each frame. Passing null hides the gizmo far above
 * the scene.
 */
using UnityEngine;

public class RotateBall : MonoBehaviour {
    Transform focusObj;
    public void Show(GameObject obj)
    {
        
        if (!obj)
        {
            focusObj = null;
            transform.position = new Vector3(0, 100000, 0);
        }
        else
        {



            focusObj = obj.transform;
            Vector3 dim = obj.GetComponent<MeshFilter>().mesh.bounds.size;

            float scale;
            // Takes the largest bounds axis and multiplies it by the same axis of lossyScale. For
            // example, bounds (2, 1, 1) with lossyScale x of 3 give 6, and 6 times 1.5 is 9.
            if (dim.x >= dim.y && dim.x >= dim.z)
                scale = dim.x * focusObj.transform.lossyScale.x;
            else
                if (dim.y >= dim.x && dim.y >= dim.z)
                    scale = dim.y * focusObj.transform.lossyScale.y;
                else
                    scale = dim.z * focusObj.transform.lossyScale.z;
            scale *= 1.5f;
            transform.localScale = Vector3.one * scale;

            transform.Find("X").GetComponent<RotateRing>().Show(obj);
            transform.Find("Y").GetComponent<RotateRing>().Show(obj);
            transform.Find("Z").GetComponent<RotateRing>().Show(obj);
        }

    }
    void Update()
    {
        if (focusObj)
        {
            transform.position = focusObj.position;
            transform.rotation = focusObj.rotation;
        }
    }
}
