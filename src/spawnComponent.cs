/*
 * A part-picker button: SetComponent stores a part name and shows that part's icon, and a click
 * spawns the PartToSpawn prefab named after the part, disables the parent panel's buttons and
 * hands the object to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class spawnComponent : MonoBehaviour {
    public string Component;

    private void Awake() {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void SetComponent(string comp) {
        Component = comp;
        GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(comp + "/iconsprite");
    }
    
    public void OnClick() {
        GameObject spawned = Instantiate(Resources.Load<GameObject>("PartToSpawn"), new Vector3(0, 0, -6), Quaternion.identity);
        spawned.GetComponent<Oriented2D>().setSprite(Component);
        spawned.name = Component;
        transform.parent.gameObject.GetComponent<PartsPanelSript>().DeactivateButtons();
        GameObject.Find("GameManager").GetComponent<GameManager>().ObjectSpawned(spawned);
    }
}
