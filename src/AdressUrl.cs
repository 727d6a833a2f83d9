/*
 * Opens a social-media page in the system browser when this object is clicked. The page is chosen
 * by the GameObject's name, and any other name does nothing.
 */
using UnityEngine;

public class AdressUrl : MonoBehaviour
{
    private void OnMouseUpAsButton()
    {
        switch (gameObject.name)
        {
            case "FBorange":
                Application.OpenURL("https://www.facebook.com/example.studio/");
                break;
            case "TwiterOrange":
                Application.OpenURL("https://twitter.com/example_studio");
                break;
            case "VKorange":
                Application.OpenURL("https://vk.com/examplestudio");
                break;
        }
    }

}
