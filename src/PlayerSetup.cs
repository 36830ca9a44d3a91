/*
 * Sets up a networked player: remote copies have the listed components turned off, while the local
 * player hides the scene camera and turns it back on when disabled. A player that falls below y =
 * -60 is moved to a spawn position taken from the NetworkManager.
 */
using UnityEngine;
using UnityEngine.Networking;

public class PlayerSetup : NetworkBehaviour {

    [SerializeField]
    private Behaviour[] DisableComp;

    private Camera CameraScene;

    void Start () {
        if (!isLocalPlayer) {
            for (int i = 0; i < DisableComp.Length; i++) {
                DisableComp[i].enabled = false;
            }
        } else {
            CameraScene = Camera.main;
            if (CameraScene != null) {
                CameraScene.gameObject.SetActive(false);
            }
        }

    }

    void Update () {
        //powrócenie gracza jesli spadnie
        if (gameObject.transform.position.y < -60)
        {
            Transform newStartpos = NetworkManager.singleton.GetStartPosition();
            gameObject.transform.position = newStartpos.position;
        }
    }

        void OnDisable () { // gracz wyszedł lub był wyrzucony wieć wracamy na scene på
        if (CameraScene != null) {
            CameraScene.gameObject.SetActive(true);

        }
    }

}
