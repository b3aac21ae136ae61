using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    string[] neededParts; //wich parts need to be inserted into the case
    string[] unlockedParts; //all parts that are unlocked
    GameObject current; //referencs the spawned Component
    GameObject example; //never used, but may be of need in the future
    bool active; //is a child active and able to get controlled
    Oriented2D.Orientations neededOrientation; //what orientation is needed
    int OrderMoney; //how much money will be earned by completing the current order
    int AllMoney; //how much money was earned in total
    float Timetill; //floaty time for the timer
    int multiplier; //multiplier for monry bonus

    private void Awake()
    {
        OrderMoney = 0;
        // A missing key reads as 0, so a first run starts with no money.
        AllMoney = PlayerPrefs.GetInt("Money"); //get saved money from last play + (order 0 or money from last order)
        GameObject.Find("MoneyText").GetComponent<Text>().text = "" + AllMoney; //set text for money
        int numberToSpawn = 3; //how many comps are unlocked at the start of the game

        //bad! Good for testing!
        if (PlayerPrefs.GetInt("HDDStat") == 0)
        {
            PlayerPrefs.SetInt("HDDStat", 1);
            PlayerPrefs.SetInt("GPUStat", 1);
            PlayerPrefs.SetInt("RAMStat", 1);

        }

        //load what upgrade that change difficulcty is 0 == locked, 1 == unlocked
        if (PlayerPrefs.GetInt("CPUStat") != 0)
        {
            numberToSpawn++;
        }
        if (PlayerPrefs.GetInt("BOARDStat") != 0)
        {
            numberToSpawn++;
        }
        //add the unlocked parts to an string array
        unlockedParts = new string[numberToSpawn];
        unlockedParts[0] = "HDD";
        unlockedParts[1] = "GPU";
        unlockedParts[2] = "RAM";
        if (PlayerPrefs.GetInt("CPUStat") != 0)
        {
            unlockedParts[3] = "CPU";
        }
        if (PlayerPrefs.GetInt("BOARDStat") != 0)
        {
            unlockedParts[numberToSpawn - 1] = "BOARD";
        }

        //add buttons to spawn the components to the part panel
        GameObject.Find("PartPanel").GetComponent<PartsPanelSript>().AddCompButtons(unlockedParts);
        // Every button starts disabled. MakeNewOrder then enables only the buttons for the parts
        // in the order.
        GameObject.Find("PartPanel").GetComponent<PartsPanelSript>().DeactivateButtons();

        // The timer counts down in FixedUpdate by 0.02 a step. At Unity's default fixed timestep
        // of 0.02 s, 30 means about 30 seconds, or 1500 steps.
        Timetill = 30f; //sets the timer
        multiplier = 1; //start from 1 after each sale

        // unlockedParts and the buttons must exist before this call, because the order maps
        // indexes to part names and enables buttons by name.
        MakeNewOrder(); //creates the first order

        GameObject.Find("Canvas").transform.position = new Vector3(GameObject.Find("Canvas").transform.position.x, GameObject.Find("Canvas").transform.position.y, -5); //get the canvas forward so everything works
    }

    public void MakeNewOrder()
    {
        // Returns distinct indexes into unlockedParts, so each part name appears at most once in
        // an order.
        int[] Numbers = GameObject.Find("ProjectPanel").GetComponent<OrderManager>().CreateOrder(unlockedParts.Length); //get random order (makes the icons and sets worth and position)
        neededParts = new string[Numbers.Length]; //resets the neededpart array to fit the new order
        for (int i = 0; i < Numbers.Length; i++)
        {
            neededParts[i] = unlockedParts[Numbers[i]]; //copies the needed parts from the uklocked array
            // Buttons are found by the "<part>button" name that PartsPanelSript gives them.
            GameObject.Find(neededParts[i] + "button").GetComponent<Button>().enabled = true; //enables needed buttons
        }
        GameObject.Find("ProjectPanel").GetComponent<OrderManager>().AddIcon(neededParts); //makes the icons with where to put the parts at
    }

    public void ObjectSpawned(GameObject component)
    {
        current = component; //sets current to a newly spawned component
        active = true; //makes the oriented2ds activly changeable
        //sets a new orientation each time a part is spawned
        int rand = Random.Range(0, 6);
        if (rand == 0)
        {
            neededOrientation = Oriented2D.Orientations.Top;
        }
        else if (rand == 1)
        {
            neededOrientation = Oriented2D.Orientations.Bottom;
        }
        else if (rand == 2)
        {
            neededOrientation = Oriented2D.Orientations.Front;
        }
        else if (rand == 3)
        {
            neededOrientation = Oriented2D.Orientations.Back;
        }
        else if (rand == 4)
        {
            neededOrientation = Oriented2D.Orientations.Left;
        }
        else
        {
            neededOrientation = Oriented2D.Orientations.Right;
        }
        //set the sprite of the reference object to the working orientation of the spawned component
        //display sprite as reference for the orientation that is needed
        GameObject.Find("ReferenceObject").GetComponent<SpriteRenderer>().sprite = current.GetComponent<Oriented2D>().GetTargetSprite(neededOrientation);
    }

    private void Update()
    {
        //functions to make the components turn
        if (active)
        {
            // Reset to gray every frame. It turns yellow at the end of Update only while the
            // current orientation matches.
            GameObject.Find("upto").GetComponent<SpriteRenderer>().color = Color.gray;
            //using WASD & arrow-keys to turnComponents
            if ((Input.GetKeyDown(KeyCode.W)) || (Input.GetKeyDown(KeyCode.UpArrow)))
            {
                if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Front)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Top);
                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Left)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Top);
                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Top)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Back);
                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Back)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Bottom);
                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Bottom)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Front);
                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Right)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Bottom);
                }
            }//siehe oben
            if ((Input.GetKeyDown(KeyCode.A)) || (Input.GetKeyDown(KeyCode.LeftArrow)))
            {
                if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Front)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Left);

                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Left)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Back);

                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Back)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Right);
                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Right)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Front);
                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Top)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Left);
                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Bottom)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Right);
                }
            }//siehe oben
            if ((Input.GetKeyDown(KeyCode.D)) || (Input.GetKeyDown(KeyCode.RightArrow)))
            {
                if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Front)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Right);
                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Right)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Back);
                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Back)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Left);

                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Left)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Front);

                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Top)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Right);
                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Bottom)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Left);
                }
            }//siehe oben
            if ((Input.GetKeyDown(KeyCode.S)) || (Input.GetKeyDown(KeyCode.DownArrow)))
            {
                if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Front)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Bottom);
                }
                
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Bottom)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Back);
                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Back)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Top);
                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Top)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Front);
                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Left)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Bottom);
                }
                else if (current.GetComponent<Oriented2D>().getOrientation() == Oriented2D.Orientations.Right)
                {
                    current.GetComponent<Oriented2D>().SetOrientation(Oriented2D.Orientations.Top);
                }
            }//siehe oben

            //place compoent on board
            if ((Input.GetKeyDown(KeyCode.Space)) || (Input.GetKeyDown(KeyCode.Return)))
            {
                // A part can only be placed in the exact needed orientation. Any other orientation
                // plays the wrong sound and leaves the part in play.
                if (current.GetComponent<Oriented2D>().getOrientation() == neededOrientation)
                {
                    GameObject.Find("upto").GetComponent<SpriteRenderer>().color = Color.gray;
                    string Name = current.name;
                    // Each placed part earns its saved stat times 10. For example, a stat of 2
                    // earns 20.
                    OrderMoney += PlayerPrefs.GetInt(Name + "Stat") * 10;
                    GameObject.Find("ReferenceObject").GetComponent<SpriteRenderer>().sprite = null; //resets the reference image
                    Destroy(current); //kill the now placed component
                    active = false; //deactivate the active startup
                    // Icons are named "<part>icon" by OrderManager.AddIcon, so the name of the
                    // current part finds its icon.
                    Destroy(GameObject.Find(Name + "icon")); //delete the icon of the component
                    if (neededParts.Length == 1) //if it was the last part
                    {
                        OrderComplete(); //finish the order
                    }
                    else
                    {
                        GameObject.Find("Main Camera").GetComponent<AudioManager>().PlayPart(); //play the satisfying component sound
                        // neededParts shrinks by one for each placed part. The buffer holds the
                        // remaining parts, and an order has at most three.
                        string[] buffer = new string[neededParts.Length - 1]; //copy all needed parts into buffer to clearn up the leftovers
                        for (int i = 0; i < neededParts.Length; i++) //for each part in the order
                        {
                            if (neededParts[i] != Name) //if it is not the component just implemented
                            {
                                GameObject.Find(neededParts[i] + "button").GetComponent<Button>().enabled = true; //enables needed buttons
                                if (buffer[0] == null) //fill the buffer
                                {
                                    buffer[0] = neededParts[i];
                                }
                                else
                                {
                                    buffer[1] = neededParts[i];
                                }
                            }
                        }
                        neededParts = buffer; //replace neededParts with all parts that are still needed without the correct component
                    }
                    // Return here because current was just destroyed, and the yellow check below
                    // would read it.
                    return;
                }
                else
                {
                    GameObject.Find("Main Camera").GetComponent<AudioManager>().PlayWrong(); //plays an error done by the user
                }
            }
            if (current.GetComponent<Oriented2D>().getOrientation() == neededOrientation)
            {
                GameObject.Find("upto").GetComponent<SpriteRenderer>().color = Color.yellow;
            }
        }
    }
    public int GetNuberUnlockedParts()
    {
        return unlockedParts.Length; //how many components are unlocked
    }

    private void OrderComplete()
    {
        GameObject.Find("Main Camera").GetComponent<AudioManager>().PlayCoin(); //play a coin sound
        GameObject.Find("Case").GetComponent<ParticleManager>().Confetti(); //let the sparkle partticels burst
        // This raises the range before MakeNewOrder, so the new order may already be one part
        // larger.
        GameObject.Find("ProjectPanel").GetComponent<OrderManager>().IncreasePartRange(); //increase the range of possible orders
        MakeNewOrder(); //make a new order
        // Payout is the order's money times the multiplier. For example, 30 with x2 saves 60. The
        // multiplier increases only after the save, so the first order pays at x1.
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + OrderMoney * multiplier); //save new money
        OrderMoney = 0; //reset money made in order
        multiplier++; //incease the multiplier
        GameObject.Find("multiplierdisplay").GetComponent<Text>().text = "x" + multiplier; //display the new multiplier
        AllMoney = PlayerPrefs.GetInt("Money"); //load the new saved money
        GameObject.Find("MoneyText").GetComponent<Text>().text = "" + AllMoney; //update the display of the money at the top
    }
    private void FixedUpdate()
    {
        //timer
        if (Timetill > 0)
        {
            // The step 0.02 matches the default fixed timestep, so the timer tracks real seconds
            // only while that setting is unchanged.
            Timetill = Timetill - 0.02f;
            GameObject.Find("TimeLeft").GetComponent<Text>().text = "" + Timetill;
        }
        else
        {
            // This runs on every fixed step once time is up, until the scene change takes effect.
            SceneManager.LoadScene("Shop");
        }
    }

}
