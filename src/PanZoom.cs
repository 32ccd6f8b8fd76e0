/*
 * Lets the main orthographic camera be zoomed and dragged over a sprite while keeping the view
 * inside the sprite's bounds. The bounds are measured once in Awake, so a sprite moved or resized
 * later is not reflected. Each frame, zoom is handled before panning, and both paths end in
 * ClampCamera.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class PanZoom : MonoBehaviour
{
    [SerializeField] private float zoomIncrement = 0.2f;
    [SerializeField] private float minZoom = 3f;
    [SerializeField] private float maxZoom = 5f;
    [SerializeField] private float mobileZoom = 0.02f;
    
    private SpriteRenderer mapRenderer;
    private Camera camera;

    private Vector3 dragOrigin;
    private float mapMinX, mapMinY, mapMaxX, mapMaxY;
    private float lastDist, touchDist;

    private void Awake()
    {
        camera = Camera.main;
        mapRenderer = GetComponent<SpriteRenderer>();

        // Edges are half the sprite's world-space size either side of its transform position; a
        // width of 20 at x 0 gives -10 and 10.
        mapMinX = mapRenderer.transform.position.x - mapRenderer.bounds.size.x / 2f;
        mapMaxX = mapRenderer.transform.position.x + mapRenderer.bounds.size.x / 2f;

        mapMinY = mapRenderer.transform.position.y - mapRenderer.bounds.size.y / 2f;
        mapMaxY = mapRenderer.transform.position.y + mapRenderer.bounds.size.y / 2f;
    }

    private void Update()
    {
        ZoomCamera();
        PanCamera();
    }

    /// <summary>
    /// Zoom Camera using Mouse Scroll Wheel
    /// </summary>
    private void ZoomCamera()
    {
        if (Input.touchCount == 2)
        {
            var touchZero = Input.GetTouch(0);
            var touchOne = Input.GetTouch(1);

            // Subtracting deltaPosition gives each finger's position on the previous frame.
            var touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            var touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            if (touchZero.phase == TouchPhase.Moved && touchOne.phase == TouchPhase.Moved)
            {
                var prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                var currentMagnitude = (touchZero.position - touchOne.position).magnitude;
                
                // Fingers moving apart make the current distance larger, so the difference is
                // negative and the orthographic size shrinks, which zooms in; the change is scaled
                // by zoomIncrement and frame time.
                var difference = (prevMagnitude - currentMagnitude) 
                    * zoomIncrement * Time.deltaTime;
                // The += writes the unclamped size to the camera before zoom clamps it.
                var newOrthoSize = 
                    camera.orthographicSize += difference;
                zoom(newOrthoSize);
            }
        }

        // Holding Left Control, scrolling down enlarges the view by zoomIncrement and scrolling up
        // shrinks it.
        if (Input.GetKey(KeyCode.LeftControl))
        {
            if (Input.GetAxis("Mouse ScrollWheel") < 0)
            {
                Debug.Log("control pressed");
                var newSize = camera.orthographicSize + zoomIncrement;
                zoom(newSize);
            }

            if (Input.GetAxis("Mouse ScrollWheel") > 0f)
            {
                var newSize = camera.orthographicSize - zoomIncrement;
                zoom(newSize);
            }
        }
    }

    public void zoom(float newSize)
    {
        // The size is clamped first because ClampCamera's limits depend on the new size.
        camera.orthographicSize = Mathf.Clamp(newSize, minZoom, maxZoom);
        camera.transform.position = ClampCamera(camera.transform.position);
    }
    

    /// <summary>
    /// Keep the camera view inside the map bounds
    /// </summary>
    private Vector3 ClampCamera(Vector3 targetPosition)
    {
        float camHeight = camera.orthographicSize;
        // The half-width assumes a 16:9 view. A size of 4 gives about 7.11, so on a map from -10
        // to 10 the camera's x stays within about -2.89 to 2.89.
        float camWidth = camera.orthographicSize * 1.7777778f;

        float minX = mapMinX + camWidth;
        float maxX = mapMaxX - camWidth;
        float minY = mapMinY + camHeight;
        float maxY = mapMaxY - camHeight;

        float newX = Mathf.Clamp(targetPosition.x, minX, maxX);
        float newY = Mathf.Clamp(targetPosition.y, minY, maxY);

        return new Vector3(newX, newY, targetPosition.z);
    }

    /// <summary>
    /// Drag Camera with Mouse
    /// </summary>
    private void PanCamera()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The world point under the cursor at the moment of the press anchors the drag.
            dragOrigin = camera.ScreenToWorldPoint(Input.mousePosition);
        }

        if (Input.GetMouseButton(0))
        {
            // Moving the camera by the anchor minus the current point keeps the grabbed map point
            // under the cursor.
            Vector3 difference = dragOrigin - camera.ScreenToWorldPoint(Input.mousePosition);
            camera.transform.position = ClampCamera(camera.transform.position + difference);
        }
    }
}
