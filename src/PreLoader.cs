/*
 * Sends the game straight to the garage scene as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreLoader : MonoBehaviour
{
	private void Start()
	{
		SceneManager.LoadScene("Garage_scene");
	}
}
