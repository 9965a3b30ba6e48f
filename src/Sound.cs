/*
 * Inspector data for one named clip, and AudioManager copies its settings onto the hidden source
 * at startup.
 */
using System;
using UnityEngine.Audio;
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public bool loop;

    [Range(0f, 1f)]
    public float volume = 1f;
    [Range(0f, 3f)]
    public float pitch = 1f;

    [HideInInspector]
    public AudioSource source;
}
