using UnityEngine;


public class MouseDrag1 : MonoBehaviour {
    
    
    
    void OnMouseDrag()
    {
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The next assignment overwrites this one, so only the pointer's x takes effect, at the
        // object's own depth.
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z));
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 0, screenPoint.z));
        
    }
}
