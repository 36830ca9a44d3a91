/*
 * Keeps the match score for two sides as synced points and sets, and shows it in UI texts.
 * PlatformController drains points on the server, and PlayerColor writes the local player's side
 * into Color. Only the server turns a side's points reaching zero into a set for the other side.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class GameController : NetworkBehaviour {
    [SyncVar]
    public int PointsOrng = 500;
    [SyncVar]
    public int PointsTurks = 500;
    public Text text1;
    public Text text2;
    public Text text3;
    public Text Set1;
    public Text Set2;
    public Text Point1;
    public Text Point2;
    [SyncVar]
    public int SetsOrng;
    [SyncVar]
    public int SetsTurks;
    public int Color;
    public Text MyColor;


    // Use this for initialization
    void Start () {
        // The three intro texts stay visible for ten seconds, then HideTexts switches them off.
        StartCoroutine(HideTexts());
        SetsTurks = 0;
        SetsOrng = 0;
        Set1.text = "Sets: " + SetsOrng.ToString ();
        Set2.text = "Sets: " + SetsTurks.ToString();
        Point1.text = "Points: " + PointsOrng.ToString();
        Point2.text = "Points: " + PointsTurks.ToString ();

        // Only the server sets the 2000 starting points, and the SyncVars carry them to clients.
        // The texts drawn above still show the field's initial 500 until Update redraws them.
        if (isServer || NetworkServer.active) {
            PointsOrng = 2000;
            PointsTurks = 2000;
        }
    }

    IEnumerator HideTexts () {
        yield return new WaitForSeconds (10f);
        text1.enabled = false;
        text2.enabled = false;
        text3.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Color is the local player's team, kept by its PlayerColor. 1 and 2 are the two teams; any
        // other value shows no side.
        if (Color == 1) {
            MyColor.text = "Jestes po Pomaranczowej Stronie";
        } else if (Color == 2) {
            MyColor.text = "Jestes po Turkusowej Stronie";
        } else {
            MyColor.text = "Jestes po Żadnej Stronie";
        }


        // Example: PointsOrng falls from 1 to 0, so SetsTurks goes up by one and both sides return
        // to 2000 points in the same frame.
        if (isServer || NetworkServer.active) {
            if (PointsOrng <= 0) {
                SetsTurks = SetsTurks + 1;
                PointsOrng = 2000;
                PointsTurks = 2000;
            }
            if (PointsTurks <= 0) {
                SetsOrng = SetsOrng + 1;
                PointsTurks = 2000;
                PointsOrng = 2000;
            }
        }

            Set1.text = "Sets: " + SetsOrng.ToString();
            Set2.text = "Sets: " + SetsTurks.ToString();
            Point1.text = "Points: " + PointsOrng.ToString();
            Point2.text = "Points: " + PointsTurks.ToString();
        
    }
}
