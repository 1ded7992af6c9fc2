using UnityEngine;

/// <summary>
/// Sets the orthographic size from the screen aspect against a fixed height of 8.88905.
/// </summary>
public class CameraSize : MonoBehaviour
{	
	// Use this for initialization
	void Awake ()
    {
        //  16.00 Stretch Screen
        float height = 8.88905f;        
        // For a 1080 x 1920 portrait screen, 8.88905 / 1080 * 1920 is about 15.80.
        float width = height / Screen.width * Screen.height;            
        Camera.main.orthographicSize = width;

        Camera cam = this.gameObject.transform.GetComponent<Camera>();
        if (cam)
            cam.orthographicSize = width;
    }
}
