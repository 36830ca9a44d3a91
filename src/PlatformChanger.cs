using UnityEngine;
using UnityEngine.Networking;

public class PlatformChanger : MonoBehaviour {

    AudioSource AudSorce;

    public AudioClip Clip1;
    public AudioClip Clip2;

    public Material Mat0;
    public Material Mat1;
    public Material Mat2;

    public int MyTime; //czas do zmiany koloru platformy kiedy gracz z niej zejdzie.
    int NewBefore; // czas przed zmiana
    public int PlatformColor; //jaki kolor ma PLatforma mimo tego co jest w kontrolerze (może inny i wtedy zrobić typ promiennego c. w czasie)
    public int LastColor;

    // Use this for initialization
    void Start () {
        // The AudioSource must be on this same object, or PlayOneShot throws.
        AudSorce = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update () {

    }



    /// <summary>
    /// This is called every frame. The LastColor check limits the material swap and sound to real
    /// changes. Green (0) plays no sound.
    /// </summary>
    public void SetColor (int mycolor) {
        //sprawdza czy kolory sa inne aby nie odpalać co klatke jak wykona coś się na platformie
        if (mycolor != LastColor) {
            if (mycolor == 0) // ZIELONA
            {
                gameObject.GetComponent<Renderer>().material = Mat0;

            }
            if (mycolor == 1) //POACHRANCZOWA
            {
                gameObject.GetComponent<Renderer>().material = Mat1;
                AudSorce.PlayOneShot(Clip1, 0.8F);
            }
            if (mycolor == 2) //TURKUSOWA
            {
                gameObject.GetComponent<Renderer>().material = Mat2;
                AudSorce.PlayOneShot(Clip2, 0.8F);
            }

            LastColor = mycolor;
        }
    }

    /// <summary>
    /// Any collider tagged Player must carry PlayerColor. Entering paints the platform that
    /// player's colour and restarts the 10-second countdown.
    /// </summary>
    void OnTriggerEnter (Collider coll) {

        if (coll.tag == "Player") {
            PlatformColor = coll.transform.GetComponent<PlayerColor>().mycolor;
            MyTime = 10;
        }
    }
}
