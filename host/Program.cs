// host/: reads typed commands (click NAME, key NAME, wait N) and prints what the screen shows.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// An accepted command runs its frames and reprints the screen; a rejected one prints a single
    /// error line and runs no frame.
    /// </summary>
    static void Main()
    {
        Game.Start();
        Show();
        string line;
        // The loop ends at end of input or once a script has asked to quit, and the quit check
        // comes before the next read.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // A count of 2 keeps everything after the first space as the argument, so "click Main
            // Camera" looks up "Main Camera".
            var words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            if (words[0] == "") continue;
            if (words[0] == "click" && GameObject.Find(arg)?.GetComponent<Button>() is Button button)
            {
                // A disabled button is queued but skipped by RunFrame, so the click does nothing,
                // yet the screen is still reprinted.
                Engine.Click(button);
                Engine.RunFrame();
            }
            else if (words[0] == "key" && Enum.TryParse(arg, out KeyCode key) && Enum.IsDefined(key))
            {
                Engine.PressKey(key);
                Engine.RunFrame();
            }
            else if (words[0] == "wait" && int.TryParse(arg, out int steps) && steps >= 0)
            {
                // Each step is a fixed step followed by a frame, as in the tests' Wait; "wait 0"
                // only reprints the screen.
                for (int i = 0; i < steps && !Engine.QuitRequested; i++)
                {
                    Engine.RunFixedStep();
                    Engine.RunFrame();
                }
            }
            else
            {
                Console.WriteLine(words[0] == "click" ? "error: no button named '" + arg + "' in this scene"
                    : words[0] == "key" ? "error: no key named '" + arg + "'"
                    : words[0] == "wait" ? "error: wait takes a number of steps"
                    : "error: unknown command (click NAME, key NAME, wait N)");
                continue;
            }
            Show();
        }
        if (Engine.QuitRequested) Console.WriteLine("the game quit");
    }

    /// <summary>
    /// Lists, in creation order, only the objects with a text, button, image, sprite or particle
    /// component, then the sounds since the last Show, which it clears so that each is printed
    /// once.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("== scene " + Engine.SceneName);
        foreach (var o in Engine.Objects)
        {
            var shown = new List<string>();
            if (o.GetComponent<Text>() is Text text) shown.Add("text \"" + text.text + "\"");
            if (o.GetComponent<Button>() is Button button) shown.Add(button.enabled ? "button on" : "button off");
            if (o.GetComponent<Image>() is Image image) shown.Add("image " + Name(image.overrideSprite) + " " + Colour(image.color));
            if (o.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) shown.Add("sprite " + Name(sprite.sprite) + " " + Colour(sprite.color));
            if (o.GetComponent<ParticleSystem>() is ParticleSystem particles) shown.Add(particles.isPlaying ? "playing" : "stopped");
            if (shown.Count > 0) Console.WriteLine(o.name + ": " + string.Join(", ", shown));
        }
        foreach (var sound in Engine.Played) Console.WriteLine("sound: " + sound);
        Engine.Played.Clear();
    }

    static string Name(UnityEngine.Object asset) => asset == null ? "none" : asset.name;

    /// <summary>
    /// Colours match only on exact float values; any other colour prints as RGBA with up to three
    /// decimals.
    /// </summary>
    static string Colour(Color c) => c.Equals(Color.white) ? "white" : c.Equals(Color.gray) ? "gray"
        : c.Equals(Color.yellow) ? "yellow" : c.ToString();
}
