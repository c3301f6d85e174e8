/*
 * Extends the level to the right of the object carrying this script by cloning rooms, and fills
 * them with volcanoes that throw asteroids. On each FixedUpdate, GenerateRoomIfRequired adds at
 * most one room, and only when no room starts beyond one screen width ahead. AddRoom places the
 * new room after the farthest one and adds volcanoes by level. Once added rooms exceed the level
 * number, it also adds walls and one finish platform. Each volcano runs its own repeating
 * coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GeneratorScript : MonoBehaviour
{
    public GameObject[] availableRooms;
    public GameObject wallRight;
    public GameObject platformRight;
    public GameObject volkano1;
    public GameObject volkano2;
    public GameObject volkano3;
    public RectTransform floor;
    public GameObject asteroid;
    public GameObject asteroid_big;


    private bool rightPlatformAdded;

    /// <summary>
    /// Must hold at least one room from the scene. AddRoom clones element 0, and every room is
    /// taken to share the width measured from the first renderer.
    /// </summary>
    public List<GameObject> currentRooms;

    float screenWidthInPoints;
    float roomWidth;
    int level;
    int addedRooms;
    float volcanoPositionY;

    void Awake()
    {
        level = GamePreferences.GetCurrentLevel();
        addedRooms = 0;
    }

    // Use this for initialization
    void Start()
    {
        float height = 2f * Camera.main.orthographicSize;
        screenWidthInPoints = height * Camera.main.aspect;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        GenerateRoomIfRequired();
    }

    private void AddRoom(float farthestRoomEndX)
    {
        GameObject room = Instantiate(currentRooms[0]);
        if (roomWidth == 0)
        {
            roomWidth = room.GetComponent<Renderer>().bounds.size.x;
        }
        float roomCenter = farthestRoomEndX + roomWidth * 0.5f;
        room.transform.position = new Vector3(roomCenter, 0, 0);
        currentRooms.Add(room);

        addedRooms++;

        // The minus is applied before halving: a width of 20.5 truncates to 20, giving -10 and 10.
        // Next excludes its upper bound, so offsets run from -10 to 9.
        int volcanoXMin = -1 * (int)roomWidth / 2;
        int volcanoXMax = (int)roomWidth / 2;
        if (level > 1)
        {
            System.Random rnd = new System.Random();

            // Volcanoes per room by level: none at level 1, one at 2 to 3, two at 4 to 5, three at
            // 6 to 10, and four above 10.
            int countVolcano = 1;
            if (level > 3 && level <= 5)
            {
                countVolcano = 2;
            }
            else if (level > 5 && level <= 10)
            {
                countVolcano = 3;
            }
            else if (level > 10)
            {
                countVolcano = 4;
            }
            float volcanoY = GameConstants.VOLCANO_Y;
            for (int i = 0; i < countVolcano; i++)
            {
                int type = rnd.Next(1, 4);
                int volcanoX = rnd.Next(volcanoXMin, volcanoXMax);
                GameObject volcano = null;
                switch (type)
                {
                    case 1:
                        volcano = Instantiate(volkano1);
                        break;
                    case 2:
                        volcanoY += 0.5f;
                        volcano = Instantiate(volkano2);

                        break;
                    case 3:
                        volcanoY += 0.5f;
                        volcano = Instantiate(volkano3);

                        break;
                }
                volcano.transform.position = new Vector3(roomCenter + volcanoX, volcanoY, -1);
                startThrowingAsteroids(volcano, type);

            }
        }

        // With level 1, this first holds on the second added room. Every room added after that
        // point also gets a wall one room width past its center, while rightPlatformAdded limits
        // the finish platform to one.
        if (addedRooms > level)
        {
            GameObject wall = Instantiate(wallRight);
            wall.transform.position = new Vector3(roomCenter + roomWidth, 0, -1);

            if (!rightPlatformAdded)
            {
                GameObject rp = Instantiate(platformRight);
                rp.tag = GameConstants.TAG_PLATFORM_FINISH;
                rp.transform.position = new Vector3(roomCenter + rp.GetComponent<Renderer>().bounds.size.x, GameConstants.PLATFORM_Y, -1);

                rightPlatformAdded = true;
            }
        }
        else
        {

        }
    }

    void startThrowingAsteroids(GameObject volkano, int volcanoType)
    {
        // The lower bound of the throw interval shrinks by 0.1 per level and is clamped at 3, so
        // level 10 gives 4 and level 25 gives 3. The interval, which can reach 8 seconds, is
        // chosen once per volcano and reused for every throw.
        float rangeTimeMin = 5.0f - 0.1f * level;
        if (rangeTimeMin < 3.0f)
        {
            rangeTimeMin = 3.0f;
        }
        StartCoroutine(ThrowAsteroidsRecursive(UnityEngine.Random.Range(rangeTimeMin, 8.0f), volkano, volcanoType));
    }

    public IEnumerator WaitForAsteroid(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            
            yield return null;
        }
    }

    public IEnumerator ThrowAsteroidsRecursive(float time, GameObject volkano, int volcanoType)
    {
        yield return new WaitForSeconds(time);

        int randomAsteroidIndex = UnityEngine.Random.Range(0, 2);

        GameObject asteroidNew;
        if (volcanoType == 3)
        {
            asteroidNew = Instantiate(asteroid_big);
        }
        else
        {
            asteroidNew = Instantiate(asteroid);
        }
        asteroidNew.transform.position = new Vector3(volkano.transform.position.x, volkano.transform.position.y, -2F);
        Rigidbody2D rb = asteroidNew.GetComponent<Rigidbody2D>();
        // Integer Range excludes its maximum, so x runs -120 to -11, y runs 50 to 79 and the
        // multiplier runs 50 to 89. Example: (-60, 60) times 70 pushes with (-4200, 4200), up and
        // to the left.
        int forceX = UnityEngine.Random.Range(-120, -10);
        int forceY = UnityEngine.Random.Range(50, 80);

        int forceAll = UnityEngine.Random.Range(50, 90);
        Vector3 dir = new Vector3(forceX, forceY);

        rb.AddForce(dir * forceAll);

        rb.MoveRotation(rb.rotation * 5f * Time.deltaTime);
        // Rather than looping, each throw starts a fresh coroutine that waits the same interval.
        // WaitForSeconds uses scaled time, so throwing halts while the game is paused.
        StartCoroutine(ThrowAsteroidsRecursive(time, volkano, volcanoType));
    }

    private void GenerateRoomIfRequired()
    {
        List<GameObject> roomsToRemove = new List<GameObject>();
        bool addRooms = true;
        float playerX = transform.position.x;
        // Example: with a screen 17.78 wide and the player at x 0, the add line is 17.78. One room
        // 20 wide centered at 0 ends at 10, so a room is added centered at 20. On the next step
        // that room starts at 10, still inside the line, so another goes at 40. That one starts at
        // 30, past the line, and adding stops.
        float removeRoomX = playerX - screenWidthInPoints * 0.5f;
        float addRoomX = playerX + screenWidthInPoints;
        float farthestRoomEndX = 0;
        foreach (var room in currentRooms)
        {
            if (roomWidth == 0)
            {
                roomWidth = room.GetComponent<Renderer>().bounds.size.x;
            }

            float roomStartX = room.transform.position.x - (roomWidth * 0.5f);
            float roomEndX = roomStartX + roomWidth;

            if (roomStartX > addRoomX)
                addRooms = false;
            if (roomEndX < removeRoomX)
                roomsToRemove.Add(room);
            farthestRoomEndX = Mathf.Max(farthestRoomEndX, roomEndX);
        }

        foreach (var room in roomsToRemove)
        {

        }

        if (addRooms)
            AddRoom(farthestRoomEndX);
    }
}
