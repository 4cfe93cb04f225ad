/*
 * Orbits this object around the target at 20 degrees per second with the arrow keys, turns it to
 * face the target while E is held, and eases the main camera's orthographic size toward a zoom
 * level set by the mouse scroll wheel.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public float zoomPos = 0.5f;
    public float scrollSpeed;
    public float orthographicSizeMin;
    public float orthographicSizeMax;
    public GameObject target;
    // Start is called before the first frame update
    void Start()
    {
        // Any scroll speed set in the Inspector is replaced by 1 here.
        scrollSpeed = 1f;
    }

    // Update is called once per frame
    void Update()
    {
      if (Input.GetKey(KeyCode.LeftArrow))
      {
        transform.RotateAround(target.transform.position, Vector3.up, 20 * Time.deltaTime);
      }
      if (Input.GetKey(KeyCode.RightArrow))
      {
        transform.RotateAround(target.transform.position, Vector3.down, 20 * Time.deltaTime);
      }
      if (Input.GetKey(KeyCode.UpArrow))
      {
        transform.RotateAround(target.transform.position, Vector3.left, 20 * Time.deltaTime);
      }
      if (Input.GetKey(KeyCode.DownArrow))
      {
        transform.RotateAround(target.transform.position, Vector3.right, 20 * Time.deltaTime);
      }
      if (Input.GetKey(KeyCode.E))
      {
        transform.LookAt(target.transform.position);
      }
      zoomPos -= scrollSpeed * Input.GetAxis("Mouse ScrollWheel");
      zoomPos = Mathf.Clamp(zoomPos, orthographicSizeMin, 1f);

      // Each frame closes 7 percent of the gap to orthographicSizeMax times zoomPos; for example,
      // size 10 heading for 20 becomes 10.7.
      Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize,orthographicSizeMax * zoomPos, 0.07f);
    }
}
