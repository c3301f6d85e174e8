using UnityEngine;
using UnityEngine.UI;

public class PauseButtonScript : MonoBehaviour
{
    private GameController gameControllerScript;
    
    // Use this for initialization
    void Awake()
    {
        gameControllerScript = FindObjectOfType<GameController>();
    }

    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            // Goes through the static instance, which is the most recent GameController to run
            // Awake.
            GameController.instance.ShowPausePanel();
        });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
