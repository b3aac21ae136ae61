// host/: the example that does the Unity engine's part (Unity can't run here). It makes the scenes,
// prefabs and art of ../shared/SCOPE.md on the stand-in in stubs/UnityEngine; the game is src/.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every Add call stores its entry under a name or path and overwrites what was there, so Start can
/// run Register again on each new start without duplicating scenes, prefabs or art.
/// </summary>
public static class Game
{
    public static readonly string[] PartNames = { "HDD", "GPU", "RAM", "CPU", "BOARD" };

    // A new start of the game: the first scene, shown after its first frame.
    public static void Start()
    {
        // Register must come first, because loading a scene name that was never added throws
        // ArgumentException.
        Register();
        Engine.LoadFirstScene("Menu");
        // One frame runs the new scene's Start methods, so the screen printed next already shows
        // their results.
        Engine.RunFrame();
    }

    /// <summary>
    /// The new object joins the scene list as soon as it is constructed; a script added while a
    /// scene is being built waits for its Awake until the whole scene exists.
    /// </summary>
    static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static void Register()
    {
        Engine.AddScene("Menu", () =>
        {
            Make<Button>("PlayButton");
            Make<Button>("ShopButton");
            Make<ChangScene>("Menu").gameObject.AddComponent<Quitter>();
        });
        Engine.AddScene("table", () =>
        {
            Make<AudioManager>("Main Camera").gameObject.AddComponent<Quitter>();
            Make<AudioSource>("Music");
            Make<AudioSource>("SFX");
            new GameObject("Canvas");
            Make<Text>("MoneyText");
            Make<Text>("TimeLeft");
            Make<Text>("multiplierdisplay").text = "x1";
            Make<PartsPanelSript>("PartPanel").transform.position = new Vector3(-8.125f, 0, 0);
            Make<OrderManager>("ProjectPanel");
            Make<SpriteRenderer>("ReferenceObject");
            Make<SpriteRenderer>("upto");
            Make<ParticleManager>("Case");
            Make<ParticleSystem>("Smoke");
            Make<ParticleSystem>("Confetti");
            // Awake, Start and Update run in the order the objects were made, so GameManager's
            // come after those of every other object in this scene.
            Make<GameManager>("GameManager");
        });
        Engine.AddScene("Shop", () =>
        {
            Make<Text>("MoneyField");
            Make<Button>("StartButton");
            foreach (var part in PartNames)
            {
                // Shop buttons end in "Button", while the tests find the table's part buttons as
                // "HDDbutton" and so on; Find compares names case by case.
                Make<Image>(part + "Button").gameObject.AddComponent<Button>();
                Make<Image>(part + "Image");
                Make<Text>(part + "Price");
            }
            Make<shopManager>("Shop").gameObject.AddComponent<Quitter>();
        });
        Engine.AddPrefab("Button", button =>
        {
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            button.AddComponent<spawnComponent>();
        });
        Engine.AddPrefab("PartToSpawn", part =>
        {
            part.AddComponent<SpriteRenderer>();
            part.AddComponent<Oriented2D>();
        });
        foreach (var part in PartNames)
        {
            Engine.AddArt<Sprite>(new[] { "top", "bottom", "front", "left", "right", "back", "iconsprite" }.Select(s => part + "/" + s).ToArray());
            // Resources.Load runs when an icon is instantiated, not here; each iteration captures
            // its own part, so "GPU/icon" loads "GPU/iconsprite".
            Engine.AddPrefab(part + "/icon", icon => icon.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(part + "/iconsprite"));
        }
        Engine.AddArt<AudioClip>("Audio/GameMusic", "Audio/Mony", "Audio/partdone", "Audio/wrong");
    }
}
