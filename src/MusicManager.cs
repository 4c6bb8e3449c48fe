/*
 * On start, activates one music object picked at random from the list.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
    public GameObject[] MusicSources;
    public GameObject musicSource;
	// Use this for initialization
	void Start () {
        // Integer Range excludes its upper bound, so any result is a valid index.
        musicSource = MusicSources[UnityEngine.Random.Range(0, MusicSources.Length)];
        musicSource.SetActive(true);
	}
}
