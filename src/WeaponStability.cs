/*
 * Sways the weapon with two sine waves scaled down by stability, and adds a decaying recoil tilt
 * on each kick call.
 */
using UnityEngine;

public class WeaponStability : MonoBehaviour {
    public int stabilityFactor;
    public Vector3 StabilityPos = new Vector3();
    public float sekme;
    public bool devam = true;
    float duration = 0.5f;
    float lerp;


    // Use this for initialization
    void Start () {

        devam = true;
        stabilityFactor = WeaponsManager.Instance.SelectedWeapon.Stability;
    }
    // Update is called once per frame
    void Update () {
        if (devam)
        {
            // Sway divides by stabilityFactor / 20, so stability 40 halves it. Sekme tilts x and
            // drops by 2 per second, so one kick lasts about half a second.
            StabilityPos.x = Mathf.Sin(Time.time * 2) / (stabilityFactor/ 20f) - sekme;
            StabilityPos.y = Mathf.Sin(Time.time * 1.3f) * 0.5f/ (stabilityFactor / 20f);
            transform.localRotation = Quaternion.Euler(StabilityPos);

        }
        if (sekme > 0f)
        {
            sekme-= Time.deltaTime * 2;
        }
        else
        {
            sekme = 0;
        }
    }

    public void kick()
    {
        sekme = sekme + 1;
    }
}
