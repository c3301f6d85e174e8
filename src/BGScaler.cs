/*
 * Scales the background sprite uniformly so that it spans the camera view: across the width in
 * landscape, or across the height in portrait.
 */
using UnityEngine;

public class BGScaler : MonoBehaviour
{

    void Awake()
    {
        var sr = GetComponent<SpriteRenderer>();

        var cam = Camera.main;
        var camHeight = cam.orthographicSize * 2.0f;
        Vector2 CameraSize = new Vector2(cam.aspect * camHeight, camHeight);

        Vector2 SpriteSize = sr.sprite.bounds.size;
        Vector2 TransformScale = transform.localScale;

        if (CameraSize.x >= CameraSize.y)
        { // Landscape (or equal)
            // Example: orthographic size 5 and aspect 16:9 give a 17.78 by 10 view, so a sprite 20
            // wide multiplies the scene's scale by 0.889.
            TransformScale *= CameraSize.x / SpriteSize.x;
        }
        else
        { // Portrait
            TransformScale *= CameraSize.y / SpriteSize.y;
        }

        transform.localScale = TransformScale;
    }
}
