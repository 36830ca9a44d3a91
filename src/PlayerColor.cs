/*
 * Gives each player a side, 1 or 2, picked at random in Awake and synced as mycolor. It keeps the
 * local player's side in GameController.Color for display.
 */
using UnityEngine;
using UnityEngine.Networking;
public class PlayerColor : NetworkBehaviour {
    
    private GameObject Controller;
    [SerializeField]
    int color; // 1 = r; 2 = b;

    [SyncVar]
    public int mycolor;
    void Update () {
        if (isLocalPlayer) {
            Controller.GetComponent<GameController>().Color = mycolor;
        }
    }
    void Awake () {
        Controller = GameObject.Find("Controller");
        RandomColor();
    }
    public void Start () {
    }

    public void RandomColor()
    {
        mycolor = Random.Range(1,3); //1 lub 2 wyjda   
        Controller.GetComponent<GameController>().Color = mycolor;
    }


}
