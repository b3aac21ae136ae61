using UnityEngine;

public class OrderManager : MonoBehaviour
{
    int PartRange = 1; //how many different components are needed for one order
    private void Awake()
    {
        // A stored 0 means the key has never been saved, so the range starts at 1.
        if (PlayerPrefs.GetInt("PaRa") == 0) { PlayerPrefs.SetInt("PaRa", 1); }
        PartRange = PlayerPrefs.GetInt("PaRa"); //loads how high the range for part count in an order is
    }
    public void IncreasePartRange()
    {
        //increases parts needed in an order after an order is complete, works with three diferent parts needed max
        if (PartRange < 3)
        {
            PartRange++;
            PlayerPrefs.SetInt("PaRa", PartRange); //saves the new range
        }
    }

    public int[] CreateOrder(int maxparts)
    {
        
        // The upper bound is exclusive, so an order has 1 to PartRange parts.
        int Components = Random.Range(1, PartRange + 1); //how many parts will be needed
        int[] array = new int[Components]; //sets the max of needed parts
        // Redrawing until unique needs maxparts to be at least Components. With fewer parts the
        // while loops never end.
        for (int i = 0; i < Components; i++) //do for the range of random number
        {
            //puts an array of random numbers of diferent parts on the array
            if (i < 1)
            {
                array[i] = Random.Range(0, maxparts);
            }
            else if (i < 2)
            {
                array[i] = Random.Range(0, maxparts);
                while (array[i] == array[0])
                {
                    array[i] = Random.Range(0, maxparts);
                }
            }
            else
            {
                array[i] = Random.Range(0, maxparts);
                while(array[i] == array[0] || array[i] == array[1])
                {
                    array[i] = Random.Range(0, maxparts);
                }
            }
        }
        return array;
    }
    public void AddIcon(string[] x)
    {
        //generate icons for the order panel to remind the player of what he needs to place
        for(int i = 0; i<x.Length;i++)
        {
            // Icons stack downward 1.5 units apart from y 1.5. Their z of -8 keeps them in front
            // of the canvas.
            GameObject thisPart = Instantiate(Resources.Load<GameObject>(x[i] + "/icon"), new Vector3(-6, 1.5f-1.5f*i,-8), Quaternion.identity);
            thisPart.name = x[i] + "icon";
        }
    }
}
