using UnityEngine;

public class CollisionsInfo : MonoBehaviour
{
    public float X;
    public float Z;
    public float distance;
    public float radius;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Cached each frame so other scripts read this position through X and Z.
        X = transform.position.x;
        Z = transform.position.z;
    }
    public bool Collide(float rad, float x, float z)
    {
        float xd = this.X - x;
        float zd = this.Z - z;
        // Distance is measured on the XZ plane only; height is ignored.
        distance = Mathf.Sqrt((xd * xd) + (zd * zd));
        // Circles overlap when the centre distance is under the sum of both radii, e.g. radii 1
        // and 2 touch below 3.
        if (distance < rad + radius)
        {
            return true;
        }
        return false;
    }
}
