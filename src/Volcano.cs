/*
 * Component holding an integer type value, with empty Start and Update methods.
 */
using UnityEngine;

public class Volcano : MonoBehaviour
{
    public int type;
    private void Start()
    {
    }

    private void Update()
    {
    }
}
