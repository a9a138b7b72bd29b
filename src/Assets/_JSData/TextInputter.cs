/*
 * Holds only an array of text objects set in the inspector.
 */
using UnityEngine;

public class TextInputter : MonoBehaviour
{
    public GameObject[] TextItems;
}
