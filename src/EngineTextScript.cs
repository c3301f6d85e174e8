using UnityEngine;
using UnityEngine.UI;

public class EngineTextScript : MonoBehaviour
{
    private Text engineText;

    // Use this for initialization
    void Start()
    {
        engineText = GetComponentInChildren<Text>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setEngineText(float force)
    {
        // Two decimals, e.g. 7 becomes "7.00". Start must have run first.
        engineText.text = string.Format("{0:N2}", force);
    }
}
