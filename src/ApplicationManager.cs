/*
 * Exposes a single method that ends the running player application.
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour {
	// Quit Application
	public void Quit() {
		Application.Quit();
	}
}
