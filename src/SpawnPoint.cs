/*
 * Spawns the chosen car prefab at this object's position and rotation and sets the camera to
 * follow it; ToMenu returns to the garage scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnPoint : MonoBehaviour
{
	public RCC_Camera camera;

	private bool TestDriveMode;

	private void Start()
	{
		string carName;
		// When TestDrive holds 43, the name comes from the TestCar entry, read directly without
		// PlayerValues decoding.
		if (PlayerPrefs.GetInt("TestDrive") == 43)
		{
			carName = PlayerPrefs.GetString("TestCar");
		}
		else
		{
			carName = PlayerValues.getValue("CURRENTCAR");
		}
		// The name must match a prefab under CARS in a Resources folder. Resources.Load returns
		// null otherwise, and car.transform then throws.
		GameObject car = Instantiate(Resources.Load("CARS/" + carName), transform.position, transform.rotation) as GameObject;
		camera.playerCar = car.transform;
		// Clearing the flag makes the next spawn use the current car again.
		PlayerPrefs.SetInt("TestDrive", 0);
	}

	public void ToMenu()
	{
		SceneManager.LoadScene("Garage_scene");
	}
}
