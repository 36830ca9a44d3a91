/*
 * Moves a player driven by a CharacterController from the input axes, with jumping and gravity,
 * then turns the player and tilts the camera from the mouse. Update rebuilds the horizontal
 * velocity each frame in the player's local frame and carries over only the vertical part.
 */
using UnityEngine;


public class PlayerMove : MonoBehaviour {
    public float CamX;
    public float CamY;

    [SerializeField]
    private Transform cam;

    private Vector3 v3Rotate = Vector3.zero;

    public float speed = 6.0F;
    public float jumpSpeed = 8.0F;
    public float gravity = 20.0F;
    private Vector3 moveDirection = Vector3.zero;

    private float sensitivityX = 5;
    private float sensitivityY = 5;
    private float min = -80;
    private float max = 50;
    private float rotateSpeed = 60;

    void Start () {
        transform.localEulerAngles = v3Rotate;
    }

    void Update () {
        CharacterController controller = GetComponent<CharacterController>();
        // Vertical speed carries over between frames; on the ground it starts again from 0.
        float verticalSpeed = controller.isGrounded ? 0f : moveDirection.y;
        moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        moveDirection = transform.TransformDirection(moveDirection);
        moveDirection *= speed;
        moveDirection.y = verticalSpeed;
        if (controller.isGrounded)
            if (Input.GetButton("Jump"))
                moveDirection.y += jumpSpeed;
        // Gravity applies even on the ground, which keeps a small downward push each frame. For
        // example, at 60 fps y drops by 20/60, about 0.33, per frame.
        moveDirection.y -= gravity * Time.deltaTime;
        controller.Move(moveDirection * Time.deltaTime);

        CameraUpdate();
    }

    void CameraUpdate () {
        if (cam != null) {
            CamX = Input.GetAxis("Mouse X") * sensitivityX;
            CamY = Input.GetAxis("Mouse Y") * -sensitivityY;

            //Pochylanie kamery
            v3Rotate.x += Input.GetAxis("Mouse Y") * rotateSpeed * -2 * Time.deltaTime;
            // Pitch builds up across frames and is clamped between -80 and 50 degrees, so the
            // camera cannot flip over.
            v3Rotate.x = Mathf.Clamp(v3Rotate.x, min, max);
            cam.transform.localEulerAngles = v3Rotate;

            //Obracanie siê ca³ego gracza
            float newCamX = Mathf.Clamp(CamX, -40, 40);
            transform.Rotate(0f, newCamX, 0f);
        }
    }
}
