using UnityEngine;

public class BackgroundScript : MonoBehaviour
{
    private Sprite BG_1;
    private Sprite BG_2;
    private Sprite BG_3;
    private Sprite BG_4;
    private Sprite BG_5;
    private Sprite BG_6;
    private Sprite BG_7;

    public int levelForBg;

    private SpriteRenderer sr;

    void Awake()
    {
        BG_1 = Resources.Load<Sprite>("bg_1_1");
        BG_2 = Resources.Load<Sprite>("bg_1_2");
        BG_3 = Resources.Load<Sprite>("bg_1_3");
        BG_4 = Resources.Load<Sprite>("bg_1_4");
        BG_5 = Resources.Load<Sprite>("bg_1_5");
        BG_6 = Resources.Load<Sprite>("bg_1_6");
        BG_7 = Resources.Load<Sprite>("bg_1_7");
    }
    // Use this for initialization
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();


        levelForBg = GamePreferences.GetCurrentLevel() - 1;
        int levels = GameConstants.COUNT_BGS;

        // The index is zero-based, so level 1 gives 0 and BG_1. Values 0 to 6 match the direct
        // comparisons. Later values cycle through the backgrounds by the remainder: 7 and 14 get
        // BG_1, and 8 and 15 get BG_2.
        if (levelForBg == 0 || levelForBg % levels == 0)
        {
            sr.sprite = BG_1;
        }
        else if (levelForBg == 1 || levelForBg % levels == 1)
        {
            sr.sprite = BG_2;
        }
        else if (levelForBg == 2 || levelForBg % levels == 2)
        {
            sr.sprite = BG_3;
        }
        else if (levelForBg == 3 || levelForBg % levels == 3)
        {
            sr.sprite = BG_4;
        }
        else if (levelForBg == 4 || levelForBg % levels == 4)
        {
            sr.sprite = BG_5;
        }
        else if (levelForBg == 5 || levelForBg % levels == 5)
        {
            sr.sprite = BG_6;
        }
        else if (levelForBg == 6 || levelForBg % levels == 6)
        {
            sr.sprite = BG_7;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
