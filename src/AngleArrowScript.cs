using UnityEngine;

public class AngleArrowScript : MonoBehaviour
{
    public Transform target;
    Vector3 zAxis = Vector3.forward;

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
