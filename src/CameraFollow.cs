using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject targetObject;
    RocketController rocketController;

    // Use this for initialization
    void Awake()
    {
        rocketController = FindObjectOfType<RocketController>();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Only x follows the target, and y and z keep the camera's own values. Once the rocket is
        // no longer alive, the camera stays where it is.
        if (rocketController.isAlive)
        {
            Vector3 cameraPosition = transform.position;
            cameraPosition.x = targetObject.transform.position.x;
            transform.position = cameraPosition;
        }
    }
}
