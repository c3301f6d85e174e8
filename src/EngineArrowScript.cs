using UnityEngine;

public class EngineArrowScript : MonoBehaviour
{
    public Transform target;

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

    public void setEngineArrow(float force)
    {
        // Converts force to degrees at 5 per unit, so force 30 gives 150 degrees clockwise. From
        // force 36 (180 degrees) upward, the needle keeps its last angle.
        float angle = 300.0f * force / 60.0f;

        if (angle < 180.0f)
        {
            transform.rotation = Quaternion.AngleAxis(-(angle), Vector3.forward);
        }
    }
}
