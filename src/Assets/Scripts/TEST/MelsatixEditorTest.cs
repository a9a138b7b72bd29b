/*
 * Holds a serializable object with one integer field, plus two methods that only write the same
 * debug line.
 */
using UnityEngine;
using System;

[Serializable]
public class TheVibrator 
{
    public int aaa;
}

public class MelsatixEditorTest : MonoBehaviour 
{

    public TheVibrator vib;

    public void DoSomething()
    {
        Debug.Log("Perform operation");
    }

    public void DoAnything()
    {
        Debug.Log("Perform operation");
    }
}
