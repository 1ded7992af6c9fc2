using UnityEngine;

/// <summary>
/// Tells whether the camera is following the ball.
/// </summary>
public class CameraMovementManager : MonoBehaviour
{
    public bool _isCameraMove = false;
}
