using UnityEngine;

/// <summary>
/// Sets the orthographic size from the screen aspect so that half the view's width is always
/// 8.88905.
/// </summary>
public class CameraSize : MonoBehaviour
{	
	// Use this for initialization
	void Awake ()
    {
        //  16.00 Stretch Screen
        float halfWidth = 8.88905f;        
        // For a 1080 x 1920 portrait screen, 8.88905 / 1080 * 1920 is about 15.80.
        float size = halfWidth / Screen.width * Screen.height;            
        Camera.main.orthographicSize = size;

        Camera cam = this.gameObject.transform.GetComponent<Camera>();
        if (cam)
            cam.orthographicSize = size;
    }
}
