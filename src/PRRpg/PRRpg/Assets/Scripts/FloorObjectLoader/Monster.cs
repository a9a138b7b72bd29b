using UnityEngine;

// Monster models, loaded by name from Prefabs/Monster/.
public class Monster : MonoBehaviour
{
    public enum MonsterType
    {
        NULL = 0,
    }
}
