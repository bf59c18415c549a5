/*
 * Keeps one music player alive across scenes: the first instance to wake starts its AudioSource
 * and persists, and any later copy destroys its own object.
 */
using UnityEngine;

public class MUS : MonoBehaviour
{
	private static MUS instance;

	public AudioSource music;

	public static MUS GetInstance() { return instance; }

	public virtual void Awake()
	{
		if (instance != null && instance != this)
			Destroy(this.gameObject);
		else
		{
			instance = this;
			this.music = this.transform.GetComponent<AudioSource>();
			this.music.Play();
			DontDestroyOnLoad(this.gameObject);
		}
	}
}
