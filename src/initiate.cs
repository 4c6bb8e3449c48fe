/*
 * In Awake, creates one instance of each listed prefab, in array order.
 */
using UnityEngine;

public class initiate : MonoBehaviour
{
    public GameObject[] prefab;
    // Use this for initialization
    void Awake()
    {
        for (int i = 0; i < prefab.Length; i++)
        {
            Instantiate(prefab[i]);
        }
    }
}
