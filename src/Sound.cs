/*
 * Inspector-editable settings for one named audio clip, with volume and pitch bounded by the Range
 * attributes.
 */
using UnityEngine;
using UnityEngine.Audio;
[System.Serializable]
public class Sound
{
	public string name;
	public AudioClip clip;
	public bool loop;
	public AudioMixerGroup mixerGroup;

	[Range(0f, 1f)]
	public float volume = 0.75f;
	[Range(0f, 1f)]
	public float volumeVariance = 0.1f;

	[Range(.1f, 3f)]
	public float pitch = 1f;
	[Range(0f, 1f)]
	public float pitchVariance = 0.1f;

	/// <summary>
	/// This class never sets it, and it is hidden from the Inspector.
	/// </summary>
	[HideInInspector]
	public AudioSource source;

}
