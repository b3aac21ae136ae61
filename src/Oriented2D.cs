/*
 * Shows one of six sprites for a part, chosen by its current orientation. Sprites load from
 * Resources at part/orientation into an array indexed by the Orientations value, so the enum order
 * sets the slots. SetOrientation changes the shown sprite, and GetTargetSprite returns the sprite
 * for any orientation without changing it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Oriented2D : MonoBehaviour
{
    /// <summary>
    /// Six slots, one per Orientations value; updateSprite fills them and updateOrientation reads
    /// them.
    /// </summary>
    Sprite[] orientationSprites = new Sprite[6];

    public enum Orientations { Top, Bottom, Front, Left, Right, Back };
    static Dictionary<Orientations, string> orientations = new Dictionary<Orientations, string>() {
        { Orientations.Top, "top" },
        { Orientations.Bottom, "bottom" },
        { Orientations.Front, "front" },
        { Orientations.Left, "left" },
        { Orientations.Right, "right" },
        { Orientations.Back, "back" },
    };

    public enum Parts { GPU, CPU, RAM, BOARD, HDD };
    static Dictionary<Parts, string> parts = new Dictionary<Parts, string>() {
        { Parts.GPU, "GPU" },
        { Parts.CPU, "CPU" },
        { Parts.RAM, "RAM" },
        { Parts.BOARD, "BOARD" },
        { Parts.HDD, "HDD" },
    };
    static Dictionary<string, Parts> String2Parts = new Dictionary<string, Parts> {
        {"GPU", Parts.GPU },
        {"CPU", Parts.CPU },
        {"RAM", Parts.RAM },
        {"BOARD", Parts.BOARD },
        {"HDD", Parts.HDD },
    };

    public Parts SpriteName = Parts.GPU;

    public Orientations currentOrientation = Orientations.Top;

    void Awake()
    {
        updateSprite(parts[SpriteName]);
    }

    // Start is called before the first frame update
    void Start()
    {
        updateOrientation();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Runs in the editor when an inspector value changes, so the preview follows edits to
    /// SpriteName or currentOrientation.
    /// </summary>
    void OnValidate()
    {
        updateSprite(parts[SpriteName]);
        updateOrientation();
    }

    public Orientations getOrientation()
    {
        return currentOrientation;
    }
    public void SetOrientation(Orientations orientation)
    {
        currentOrientation = orientation;
        updateOrientation();
    }

    void updateOrientation()
    {
        if ((int)currentOrientation < orientationSprites.Length)
        {
            GetComponent<SpriteRenderer>().sprite = orientationSprites[(int)currentOrientation];
        }
    }

    void updateSprite(string spriteName)
    {
        foreach (KeyValuePair<Orientations, string> orientation in orientations)
        {
            // Uses the SpriteName field, not the argument; for example GPU facing Left loads
            // GPU/left into slot 3.
            orientationSprites[(int)orientation.Key] = Resources.Load<Sprite>(parts[SpriteName] + "/" + orientation.Value);
        }
    }

    public void setSprite(string name)
    {
        // A name outside the five part keys throws KeyNotFoundException.
        SpriteName = String2Parts[name];
        updateSprite(name);
    }

    public Sprite GetTargetSprite(Orientations orientation)
    {
        return orientationSprites[(int)orientation];
    }

}
