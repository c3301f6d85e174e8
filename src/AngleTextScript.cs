using UnityEngine;
using UnityEngine.UI;


public class AngleTextScript : MonoBehaviour
{
    private Text angleText;

    // Use this for initialization
    void Start()
    {
        angleText = GetComponentInChildren<Text>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setAngleText(float angle)
    {
        // Shows two decimals, e.g. 12.5 becomes "12.50". Only works after Start has found the Text
        // child.
        angleText.text = string.Format("{0:N2}", angle);
    }
}
