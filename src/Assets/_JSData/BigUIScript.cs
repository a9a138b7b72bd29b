/*
 * Exposes the middle canvas transform through a static instance set in Awake.
 */
using UnityEngine;

public class BigUIScript : MonoBehaviour
{
    private static BigUIScript instance;

    public Transform MiddleCanvas_Transform;

    void Awake()
    {
        instance = this;
    }

    public static BigUIScript GetInstance()
    {
        return instance;
    }
}
