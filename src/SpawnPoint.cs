using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnPoint : MonoBehaviour
{
	public RCC_Camera camera;

	private bool TestDriveMode;

	private void Start()
	{
		string text;
		// Test drive is active only when the flag equals 43; it is reset to 0 after spawning, so
		// the next load uses CURRENTCAR again.
		if (PlayerPrefs.GetInt("TestDrive") == 43)
		{
			text = PlayerPrefs.GetString("TestCar");
		}
		else
		{
			text = PlayerValues.getValue("CURRENTCAR");
		}
		// The car name must match a prefab under Resources/CARS, or Instantiate gets null.
		GameObject gameObject2 = Object.Instantiate(Resources.Load("CARS/" + text), base.gameObject.transform.position, base.gameObject.transform.rotation) as GameObject;
		camera.playerCar = gameObject2.transform;
		PlayerPrefs.SetInt("TestDrive", 0);
	}

	public void ToMenu()
	{
		SceneManager.LoadScene("Garage_scene");
	}
}
