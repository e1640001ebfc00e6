/*
 * Caps the frame rate at 60 with vsync off, and keeps a smoothed unscaled frame time.
 */
using UnityEngine;
public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0.0f;
	void Update()
	{
		deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
	}
	void Awake()
	{
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
	}
}
