/*
 * Finds three optional AudioSource children by name in Awake and plays each on request, skipping
 * any that are absent. It also returns a random scream clip for a gender from lists set in the
 * inspector.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelsaVex.VRSystem
{
public class SoundHandler : MonoBehaviour {
	public static SoundHandler Singleton = null;
	AudioSource MoneyIncreaseSound;
	AudioSource ExplosionSound;
	AudioSource StrikeSound;
	public List<AudioClip> maleScreamAudioList = new List<AudioClip>();
	public List<AudioClip> femaleScreamAudioList = new List<AudioClip>();
	
	void Awake () {
		Singleton = this;
		LoadSounds();
	}
	
	AudioSource GetAudioSourceChild(string name)
	{
		// Returns null when the named child is missing; the New methods test for that before
		// playing.
		if(!SystemFunctions.GetTransformInChildsByName(transform,name))
			return null;
		
		return SystemFunctions.GetTransformInChildsByName(transform,name).GetComponent<AudioSource>();
	}
	
	void LoadSounds()
	{
		MoneyIncreaseSound = GetAudioSourceChild("MoneyIncreaseSound");
		ExplosionSound = GetAudioSourceChild("ExplosionSound");
		StrikeSound = GetAudioSourceChild("StrikeSound");
	}
	
	public void NewMoneyIncrease()
	{
		if(MoneyIncreaseSound)
			MoneyIncreaseSound.Play();
	}
	
	public void NewExplosion()
	{
		if(ExplosionSound)
			ExplosionSound.Play();
	}
	
	public void NewStrike()
	{
		if(StrikeSound)
			StrikeSound.Play();
	}
	
	public AudioClip GetRandomScreamAudio(SystemEnums.cGender visualType)
	{
		switch(visualType)
		{
		case SystemEnums.cGender.male:
			// The integer Random.Range excludes its maximum, so the index stays inside the list;
			// an empty list makes the indexer throw.
			return maleScreamAudioList[Random.Range(0,maleScreamAudioList.Count)];
		case SystemEnums.cGender.female:
			return femaleScreamAudioList[Random.Range(0,femaleScreamAudioList.Count)];	
		}

		// Genders other than male and female get null.
		return null;
	}
}
}
