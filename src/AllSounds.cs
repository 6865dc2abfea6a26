using UnityEngine;

/// <summary>
/// The game's clips, each named after its SoundNames value.
/// </summary>
public class AllSounds : MonoBehaviour
{
	public AudioClip[] clips;
}
