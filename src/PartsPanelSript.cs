using UnityEngine;
using UnityEngine.UI;

public class PartsPanelSript : MonoBehaviour
{
    /// <summary>
    /// Filled by AddCompButtons. The activate and deactivate methods need that call first, or the
    /// array is null.
    /// </summary>
    GameObject[] partButtons; //references the buttons under the part panel
    public void DeactivateButtons()
    {
        for (int i = 0; i< partButtons.Length; i++)
        {
            partButtons[i].GetComponent<Button>().enabled = false; //disables all buttons
        }
    }
    public void ActivateButtons()
    {
        for (int i = 0; i < partButtons.Length; i++)
        {
            partButtons[i].GetComponent<Button>().enabled = true; //enables all buttons
        }
    }
    public void AddCompButtons(string[] compnames)
    {
        //set local var to the position of the part panel
        float posx = GameObject.Find("PartPanel").transform.position.x;
        int count = compnames.Length;
        partButtons = new GameObject[count];
        // Up to seven buttons fit in one column, from y 3 down to y -3, one unit apart.
        if (count <= 7) 
        {
            for (int i = 0; i < count; i++)
            {
                //do for each unlocked component and pass a nme to each button (succes results in one button, 2-7 instances is 2-7 buttons

                GameObject insantiatedButton = Instantiate(Resources.Load<GameObject>("Button"), new Vector3(posx,3-i,0), Quaternion.identity);
                insantiatedButton.transform.SetParent(transform);
                // GameManager finds each button by this "<part>button" name.
                insantiatedButton.name = compnames[i] + "button";
                insantiatedButton.GetComponent<spawnComponent>().SetComponent(compnames[i]);
                partButtons[i] = insantiatedButton;
            }
        }
        else
        {
            // With more than seven buttons, the panel moves and widens to hold a second column.
            transform.position = new Vector3(-7.625f, 0, 0);
            transform.localScale = new Vector3(2, 1, 1);


            for (int i = 0; i < 7; i++)
            {
                GameObject insantiatedButton = Instantiate(Resources.Load<GameObject>("Button"), new Vector3(posx, 3 - i, 0), Quaternion.identity);
                insantiatedButton.transform.SetParent(transform);
                insantiatedButton.name = compnames[i] + "button";
                insantiatedButton.GetComponent<spawnComponent>().SetComponent(compnames[i]);
                partButtons[i] = insantiatedButton;
            }
            for (int i = 7; i < count; i ++)
            {
                // Buttons past the seventh go one unit to the right, in a second column from y 3
                // down. For example, the eighth button sits at y 3.
                GameObject insantiatedButton = Instantiate(Resources.Load<GameObject>("Button"), new Vector3(posx+1, 3 - (i - 7), 0), Quaternion.identity);
                insantiatedButton.transform.SetParent(transform);
                insantiatedButton.name = compnames[i] + "button";
                insantiatedButton.GetComponent<spawnComponent>().SetComponent(compnames[i]);
                partButtons[i] = insantiatedButton;
            }
        }
    }
}
