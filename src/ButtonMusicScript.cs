/*
 * Plays the click sound on mouse press only while the volume toggle shows the orange sound-on
 * sprite.
 */
using UnityEngine;

public class ButtonMusicScript : MonoBehaviour
{
    public AudioSource AudioClick;
    public Sprite Layer_Orange;
    public Sprite Layer_Blue;
    public GameObject VoliumeImage;
    private void OnMouseDown()
    {
        if (VoliumeImage.GetComponent<SpriteRenderer>().sprite == Layer_Orange)
        {
            AudioClick.Play();
        }
    }

}
