/*
 * Shows number in its Text, refreshed every frame in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class Counter : MonoBehaviour
{
    public int number;
    public Text text;

    void Update()
    {
        text.text = number.ToString();
    }
}
