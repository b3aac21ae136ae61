/*
 * Hooks the PlayButton and ShopButton in the menu to load the table and Shop scenes by name, which
 * must be in the build settings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChangScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("PlayButton").GetComponent<Button>().onClick.AddListener(StartGame);
        GameObject.Find("ShopButton").GetComponent<Button>().onClick.AddListener(ShopChop);
    }
    public void StartGame()
    {
        SceneManager.LoadScene("table");
    }
    public void ShopChop()
    {
        SceneManager.LoadScene("Shop");
    }
}
