/*
 * Replaces the attached camera's projection matrix once in Start, using the inspector fields fov
 * and aspect.
 */
using UnityEngine;

public class CameraResize : MonoBehaviour {

    public float fov;       //fildOfView  
    public float aspect;

    public float NewFov;

    void Start () 
    {
        Camera camera;
        camera = GetComponent<Camera>();

        NewFov = fov * aspect;                              // correct fildOfView 

        if (camera.orthographic)
        {
            // Here fov is half the height: fov 5 and aspect 2 give x from -10 to 10 and y from -5
            // to 5.
            camera.projectionMatrix = Matrix4x4.Ortho(-fov * aspect, fov * aspect, -fov, fov, camera.nearClipPlane, camera.farClipPlane);             // for Ortographic calculate Rect Size
        }
        else
        {
            // The angle passed is fov times aspect, so fov 30 and aspect 1.5 pass 45 degrees.
            camera.projectionMatrix = Matrix4x4.Perspective(NewFov, aspect, camera.nearClipPlane, camera.farClipPlane);
        }

    }


    void Update () 
    {
	
	}
}
