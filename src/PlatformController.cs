/*
 * Handles one platform's synced colour and its scoring. On the server, Update takes the colour and
 * countdown that PlatformChanger got from the last player to touch it, and falls back to colour 0
 * when the countdown ends; clients apply the synced colour. A once-a-second coroutine counts down
 * and, on the server, takes a point from the side opposite the platform's colour.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using System.Collections.Generic;

public class PlatformController : NetworkBehaviour {

    private GameObject Controller; // by zmienić Pointy jak sie naotewruje na kolor // i cooldown

    [SyncVar]
    private int PlatformColor;

    private int MyTime;
    private int LastColor;

    //NETWORKT
    PlatformChanger Changer;
    //musi byc Network Transform z trybem Client;

    public Transform PlayerTranform;
    void Awake () {
        Changer = transform.GetComponent<PlatformChanger>();
        Controller = GameObject.Find("Controller");
        RandomColor();
    }

    void Start () {
        StartCoroutine(OneSecound());
    }
    public void Update () {

        // PlatformColor is a SyncVar, so only server writes reach clients. SetColor ignores a
        // repeated colour, so calling it every frame changes the material and plays a sound only
        // when the colour changes.
        if (isServer) {

            LastColor = Changer.PlatformColor;
            MyTime = Changer.MyTime;

            if (Changer.MyTime > 0) {
                if (PlatformColor != LastColor) {
                    PlatformColor = LastColor;
                    GetComponent<PlatformChanger>().SetColor(PlatformColor);
                }
            } else {
                PlatformColor = 0;  // zielona === 0
                GetComponent<PlatformChanger>().SetColor(0);
            }

        } else {
            GetComponent<PlatformChanger>().SetColor(PlatformColor);
        }
    }
    public void RandomColor () //ilosć kolorów czy cos (odpala przy Awake)
    {
        PlatformColor = 0; //ustawia na zielona;
    }

    IEnumerator OneSecound () {
        yield return new WaitForSeconds(1);

        if (Changer.MyTime > 0) {
            Changer.MyTime -= 1;
        }

        if (isServer) {

            if (PlatformColor == 1) {
                GameController GC = Controller.GetComponent<GameController>();
                GC.PointsTurks = GC.PointsTurks - 1;
            } else if (PlatformColor == 2) {
                GameController GC = Controller.GetComponent<GameController>();
                GC.PointsOrng = GC.PointsOrng - 1;
            }


        }
        // The coroutine restarts itself, so the tick repeats for the life of the object.
        StartCoroutine(OneSecound());
    }
}
