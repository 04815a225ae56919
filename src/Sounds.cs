/*
 * Central audio player reached through the static g accessor, which finds and caches the scene's
 * Sounds instance on first use. Start takes the first two AudioSources on the object as ambient
 * and effects. It then sets up a repeating TeaTime sequence that plays startAmbient and waits 90%
 * of the clip's length. The Play methods fire one-shot clips on the effects source, and Fade lerps
 * both volumes toward a target.
 */
using System;
using UnityEngine;
using obvavan.TeaTime;

public class Sounds: MonoBehaviour
{
	public AudioClip startAmbient;
	public AudioClip welcome;
	public AudioClip doorOpening;
	public AudioClip doorFail;
	public AudioClip doorClose;
	public AudioClip locked;
	public AudioClip unlocked;
	public AudioClip finalRoom;
	public AudioClip wining;
	public AudioClip winingBg;

	AudioSource ambient;
	AudioSource sounds;
	
	private static Sounds instance = null;
	public static Sounds g
	{
		get
		{
			if(instance == null)
			{
				instance = GameObject.FindObjectOfType<Sounds>();
			}
			return instance;
		}
	}
	
	void Start () 
	{
		AudioSource[] aux = this.GetComponents<AudioSource>();
		// Needs at least two AudioSource components, and their order decides which one is ambient.
		ambient = aux[0];
		sounds = aux[1];

		Action ambientLoop = () => {
			
			ambient.PlayOneShot(startAmbient);
		};
		
		
		this.tt("ambientBackgroundLoop")
			.Add(ambientLoop)
			.Add(startAmbient.length*0.9f)
			.Repeat();
		
	}
	
	public void Fade(int value, float time)
	{
		this.tt("Fade").Reset().Loop(time,t => {
			ambient.volume = Mathf.Lerp(ambient.volume, value, t.deltaTime);		
			sounds.volume = Mathf.Lerp(sounds.volume, value, t.deltaTime);
		});
	}
	
	public void PlayWelcome()
	{
		sounds.PlayOneShot(welcome);
	}
	
	public void PlayDoorOpening()
	{
		sounds.PlayOneShot(doorOpening);
	}

	public void PlayDoorFail()
	{
		sounds.PlayOneShot(doorFail);
	}
	
	public void PlayDoorClose()
	{
		sounds.PlayOneShot(doorClose);
	}
	
	public void PlayLocked()
	{
		sounds.PlayOneShot(locked);
	}
	
	public void PlayUnlocked()
	{
		sounds.PlayOneShot(unlocked);
	}
	
	public void PlayFinalRoom()
	{
		sounds.PlayOneShot(finalRoom);
	}
	
	public void PlayWining()
	{
		sounds.PlayOneShot(wining);
	}

	public void PlayWiningBg()
	{
		sounds.PlayOneShot(winingBg);
	}
	
}
