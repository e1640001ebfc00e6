/*
 * Forwards a call to jumpNoise into the audio manager's "Jump" sound.
 */
using UnityEngine;

public class AnimJump : MonoBehaviour
{
	public AudioManagerScript ams;
	public void jumpNoise()
	{
		ams.PlaySound("Jump");
	}
}
