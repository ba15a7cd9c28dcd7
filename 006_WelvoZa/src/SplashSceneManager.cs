/*
 * Drives the splash logic manager's UI machine once per Unity frame.
 */
using UnityEngine;

public class SplashSceneManager : MonoBehaviour
{
	public SplashMovieLogicManager SplashManager;

	private void Update()
	{
		this.SplashManager.UpdateUIMachine();
	}
}
