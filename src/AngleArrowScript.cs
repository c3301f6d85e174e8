using UnityEngine;

public class AngleArrowScript : MonoBehaviour
{
    public Transform target;
    Vector3 zAxis = new Vector3(0.0f, 0.0f, 1.0f);

    // Use this for initialization
    void Awake()
    {
        target = transform;

    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setAngleArrow(float angle)
    {
        // Rotation is relative. Each call adds angle degrees on top of the current rotation,
        // pivoting about this object's own position because target is this transform.
        transform.RotateAround(target.position, zAxis, angle);
    }
}
