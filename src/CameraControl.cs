/*
 * Zooms an orthographic camera with a two-finger pinch and keeps it over the player on the x and z
 * axes. Each accepted zoom is stored in GameManager and read back in Awake, so the zoom level
 * carries over between scenes.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    private CharacterControl characterControl;
    private Camera cameraScript;
    private float touchBeginDistance;
    private float touchEndDistance;
    private int minCameraSize = 10;
    private int maxCameraSize = 30;

    private void Awake()
    {
        characterControl = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterControl>();

        cameraScript = GetComponent<Camera>();
        cameraScript.orthographicSize = GameManager.instance.GetZoom();
    }
    private void Update()
    {
        if (!GameManager.instance.Pause)
        {
            if (Input.touchCount == 2)
            {
                Touch touch0 = Input.GetTouch(0);
                Touch touch1 = Input.GetTouch(1);

                if (touch0.phase == TouchPhase.Began || touch1.phase == TouchPhase.Began)
                {
                    // touchBeginDistance is set only when a finger lands, so the change is
                    // measured from that moment and keeps being applied every frame while the
                    // fingers stay apart.
                    touchBeginDistance = Vector2.Distance(touch0.position, touch1.position);
                }
                touchEndDistance = Vector2.Distance(touch0.position, touch1.position);

                if (cameraScript != null)
                {
                    // Spreading the fingers shrinks the size, which zooms in: begin 400 px, now
                    // 600 px gives (400 - 600) * 0.005 = -1 per frame.
                    float orthoSize = cameraScript.orthographicSize + (touchBeginDistance - touchEndDistance) * 0.005f;
                    // Both bounds are exclusive, and a step that would cross one is dropped rather
                    // than clamped, so the size never reaches exactly 10 or 30.
                    if (orthoSize > minCameraSize && orthoSize < maxCameraSize)
                    {
                        cameraScript.orthographicSize = orthoSize;
                        GameManager.instance.SetZoom(orthoSize);
                    } 
                }
            }
        }
        //maintain camera position in relative to the player (along x and z axes)
        transform.position = new Vector3(characterControl.transform.position.x, transform.position.y, characterControl.transform.position.z);
    }
}
