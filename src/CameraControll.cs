/*
 * Rotates this object each frame from the Horizontal and Vertical input axes, scaled by moveSpeed
 * and frame time, with invert flipping the pitch direction.
 */
using UnityEngine;

public class CameraControll : MonoBehaviour {
    public bool invert;
    private float hozTurn;
    private float verTurn;
    public float moveSpeed = 20f;

    void Update () {
        int invertVal = 1;
        if (invert) {
            invertVal = -1;
        }
        hozTurn = Input.GetAxis ("Horizontal") * moveSpeed * Time.deltaTime;
        verTurn = Input.GetAxis ("Vertical") * moveSpeed * Time.deltaTime * invertVal;
        transform.Rotate (verTurn, hozTurn, 0f);

    }
}
