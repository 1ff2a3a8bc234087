/*
 * Closes the tutorial by switching to the game scene when Sure is called.
 */
using UnityEngine;

public class TeachCtrl : SceneCtrl
{
	public void Sure()
	{
		GameManager.instance.ChangeTo (GameManager.SceneName.Game);
	}

}
