/*
 * Drives a thrown asteroid until it is removed. Once it falls below y -100, or hits an object
 * tagged wall, ceiling or floor, it sets the death state and destroys itself after one second. If
 * sound is enabled, it also plays a volcano sound.
 */
using UnityEngine;

public class Asteroid : MonoBehaviour
{
    public Transform target;
    public int type;
    Animator anim;
    AudioSource source;
    [SerializeField] AudioClip volcanoClip;

    // Use this for initialization
    void Awake()
    {
        source = GetComponent<AudioSource>();

        target = transform;
        anim = GetComponent<Animator>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The isDead check keeps the fall test from firing again on every frame of the one-second
        // delay.
        if (transform.position.y < -100.0f && !anim.GetBool(GameConstants.ANIM_IS_DEAD))
        {
            DestroyAsteroid();
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == GameConstants.TAG_WALL || coll.gameObject.tag == GameConstants.TAG_CEALING || coll.gameObject.tag == GameConstants.TAG_FLOOR)
        {
            DestroyAsteroid();
        }
    }

    private void DestroyAsteroid()
    {
        anim.SetBool(GameConstants.ANIM_IS_DEAD, true);
        Destroy(target.gameObject, 1.0f);
        if (GamePreferences.GetIsSoundOn())
        {
            source.PlayOneShot(volcanoClip, 0.9f);
        }
    }
}
