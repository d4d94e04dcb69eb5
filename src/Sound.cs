/*
 * One named clip entry for AudioManager's lookup tables and cooldown.
 */
using UnityEngine;

[System.Serializable]
public class Sound 
{
    public string name;
    public AudioClip clip;
    public bool hasCooldown;
}
