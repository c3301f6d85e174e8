/*
 * Flies a player-steered 2D rocket. Button handlers set held-input flags, Update turns those flags
 * into thrust and rotation changes and burns fuel in proportion to thrust, and FixedUpdate pushes
 * the Rigidbody2D along the rocket's up direction and refreshes the angle and engine displays.
 * Awake sizes the fuel tank by the current level, and Start gathers the rigidbody and UI
 * references that FixedUpdate uses. Hitting a wall, ceiling or floor kills the rocket and loads
 * the game-over scene a second later; touching the finish platform loads the transition scene
 * after a one-second wait, but only if the rocket is still alive then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class RocketController : MonoBehaviour
{
    public bool isAlive = true;
    public float fuel;
    public float maxFuel;
    public float forwardMovementSpeed = 3f;

    public float jetpackForce;

    /// <summary>
    /// Thrust changes by this step in each frame a button is held, so going from 0 to 60 takes 600
    /// frames.
    /// </summary>
    private const float ADD_ENGINE_FORCE = 0.1f;
    private const float MAX_ENGINE_FORCE = 60;
    /// <summary>
    /// Scaled by level in Awake, so level 2 starts with 2000.2 fuel.
    /// </summary>
    private const float START_FUEL = 1000.1f;
    /// <summary>
    /// At full thrust of 60 the rocket burns 0.06 fuel per frame.
    /// </summary>
    private const float FUEL_CONSUMPTION = 0.001f;

    public Rigidbody2D rb;
    private Animator anim;

    private bool onPressedDown;
    private bool onPressedUp;

    private bool onPressedLeft;
    private bool onPressedRight;

    public AudioClip dieClip;

    private Vector3 zAxis = Vector3.forward;
    public float rotateSpeed = 0.0001f;

    private AngleTextScript angleTextScript;
    private AngleArrowScript angleArrowScript;

    private EngineTextScript engineTextScript;
    private EngineArrowScript engineArrowScript;

    private ParticleSortingLayerFix particleSortingLayerFix;

    public float jetpackAngle;

    public Transform target;

    private AudioSource source;
    public AudioClip engineSound;


    private void Awake()
    {
        source = GetComponent<AudioSource>();
        target = transform;
        anim = GetComponent<Animator>();

        maxFuel = START_FUEL * GamePreferences.GetCurrentLevel();
        fuel = START_FUEL * GamePreferences.GetCurrentLevel();
    }

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        angleTextScript = FindObjectOfType<AngleTextScript>();
        engineTextScript = FindObjectOfType<EngineTextScript>();

        angleArrowScript = FindObjectOfType<AngleArrowScript>();
        engineArrowScript = FindObjectOfType<EngineArrowScript>();

        particleSortingLayerFix = FindObjectOfType<ParticleSortingLayerFix>();
    }


    private void OnCollisionEnter2D(Collision2D coll)
    {
        // Once dead, later collisions neither replay the death sound nor start another game-over
        // transition.
        if (isAlive)
        {
            if (coll.gameObject.tag == GameConstants.TAG_WALL ||
                coll.gameObject.tag == GameConstants.TAG_CEALING ||
                coll.gameObject.tag == GameConstants.TAG_FLOOR)
            {

                if (GamePreferences.GetIsSoundOn())
                {
                    source.clip = dieClip;
                    source.volume = 1f;
                    source.Play();
                }
                jetpackForce = 0;
                isAlive = false;
                anim.SetBool(GameConstants.ANIM_IS_DEAD, true);
                GameOver();
            }
            else if (coll.gameObject.tag == GameConstants.TAG_PLATFORM_FINISH)
            {
                StartCoroutine(FinishCR());
            }

        }
    }

    private void GameOver()
    {
        jetpackForce = 0;
        StartCoroutine(GameOverDelayTransition(1f));
    }


    private IEnumerator GameOverDelayTransition(float time)
    {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene(GameConstants.SCENE_GAME_OVER);
        target.gameObject.SetActive(false);

    }

    private void GameWin()
    {
        StartCoroutine(GameWinDelayTransition(1f));
    }
    private IEnumerator GameWinDelayTransition(float time)
    {
        yield return new WaitForSeconds(time);
        SceneManager.LoadScene(GameConstants.SCENE_TRANSITION);
    }

    IEnumerator FinishCR()
    {
        yield return new WaitForSeconds(1f);
        LevelFinished();
    }

    private void LevelFinished()
    {
        // The rocket can still crash during the one-second wait after touching the finish, so the
        // win only counts if it is still alive.
        if (isAlive)
        {
            GameWin();
        }
    }

    void Update()
    {

        if (jetpackForce > 0)
        {
            fuel -= FUEL_CONSUMPTION * jetpackForce;
        }
        updateControl();
        GameController.instance.setFuel(fuel, maxFuel);

        if (GamePreferences.GetIsSoundOn() && isAlive)
        {
            // Engine volume follows the thrust fraction, so a thrust of 30 gives 0.5; after death
            // it is held at 1 so the death clip plays at full volume.
            source.volume = jetpackForce / MAX_ENGINE_FORCE;
        }
        else if (isAlive)
        {
            source.volume = 0;
        }
        else
        {
            source.volume = 1f;
        }
    }

    void updateControl()
    {
        // The press handlers clear the opposite flag, so at most one of the two thrust changes
        // runs per frame.
        if (onPressedDown)
            minusEngineForce();

        if (onPressedUp)
            addEngineForce();

        if (onPressedLeft)
            changeRocketAngleLeft();
        if (onPressedRight)
            changeRocketAngleRight();
    }


    void FixedUpdate()
    {
        jetpackAngle = transform.eulerAngles.z;
        rb.AddForce(transform.up * jetpackForce);
        updateUI();
    }

    public void changeRocketAngleLeft()
    {
        // target is the rocket's own transform, set in Awake, so this spins the rocket in place
        // about the z axis by rotateSpeed degrees per frame.
        transform.RotateAround(target.position, zAxis, rotateSpeed);
    }

    public void changeRocketAngleRight()
    {
        transform.RotateAround(target.position, zAxis, -rotateSpeed);
    }

    public void addEngineForce()
    {
        // Mathf.Min clamps the last step, so 59.95 becomes 60 rather than 60.05.
        if (jetpackForce < MAX_ENGINE_FORCE)
            jetpackForce = Mathf.Min(jetpackForce + ADD_ENGINE_FORCE, MAX_ENGINE_FORCE);
    }

    public void minusEngineForce()
    {
        if (jetpackForce > 0)
            jetpackForce = Mathf.Max(jetpackForce - ADD_ENGINE_FORCE, 0);
    }

    public void updateUI()
    {
        angleTextScript.setAngleText(getRealAngle());
        // This passes the z component of the rotation quaternion, not an angle in degrees.
        angleArrowScript.setAngleArrow(transform.rotation.z);

        engineTextScript.setEngineText(jetpackForce);
        engineArrowScript.setEngineArrow(jetpackForce);

        particleSortingLayerFix.changeStartSize(jetpackForce);
    }

    private float getRealAngle()
    {
        // This is the angle between the rocket's up vector and its position vector from the world
        // origin, shifted by 90: 0 when the two are perpendicular, 90 when they are parallel.
        return Mathf.Abs(Vector3.Angle(transform.up, transform.position) - 90);
    }

    #region Input

    /// <summary>
    /// Each press handler clears the opposite direction's flag, while the Stop handlers clear only
    /// their own flag.
    /// </summary>
    public void OnPressedDown()
    {
        onPressedDown = true;
        onPressedUp = false;

    }
    public void OnPressedDownStop()
    {
        onPressedDown = false;
    }



    public void OnPressedUp()
    {
        onPressedDown = false;
        onPressedUp = true;
    }

    public void OnPressedUpStop()
    {
        onPressedUp = false;

    }



    public void OnPressedLeft()
    {
        onPressedLeft = true;
        onPressedRight = false;
    }

    public void OnPressedLeftStop()
    {
        onPressedLeft = false;
    }



    public void OnPressedRight()
    {
        onPressedLeft = false;
        onPressedRight = true;
    }

    public void OnPressedRightStop()
    {
        onPressedRight = false;
    }
    #endregion
}
