/*
 * Quits the application while Escape is held; the editor ignores this.
 */
using UnityEngine;

public class Quitter : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit(); // quits the game
        }
    }
}
