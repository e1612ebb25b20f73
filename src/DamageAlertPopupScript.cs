/*
 * Popup whose buttons open an external link and close it, or only close it.
 */
#pragma warning disable 
using UnityEngine;

public class DamageAlertPopupScript : MonoBehaviour
{
    public void GoToArsenal()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
        Destroy(gameObject);
    }

    public void DisposePopup()
    {
        Destroy(gameObject);
    }
}
