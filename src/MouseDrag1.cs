using UnityEngine;


public class MouseDrag1 : MonoBehaviour {
    
    
    
    void OnMouseDrag()
    {
        Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The next assignment overwrites this one, so only the pointer's x at zero depth takes
        // effect.
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z));
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 0, 0));
        
    }
}
