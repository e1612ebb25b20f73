/*
 * Moves the object tagged "Weapon" between its starting local pose and a reload pose. Start
 * records the default pose and derives the reload pose from it. Reload holds a flag for the
 * selected weapon's ReloadTime, and Update eases toward whichever pose the flag picks.
 */
using UnityEngine;

public class PlayerAnimations : MonoBehaviour {
	private GameObject Weapon;
	private WeaponsManager WeaponsMngr;

	private Vector3 DefaultPos, DefaultRot;
	private bool TweenToReloadPos;
	private Vector3 ReloadPos;
	private Vector3 ReloadRot;

	private float CameraMoveSmooth = 8;

	private void Start () {
		WeaponsMngr = GameObject.FindGameObjectWithTag ("MainScripts").GetComponent<WeaponsManager> ();
		Weapon = GameObject.FindGameObjectWithTag ("Weapon");

		DefaultPos = Weapon.transform.localPosition;
		DefaultRot = Weapon.transform.localRotation.eulerAngles;
		ReloadPos = new Vector3 (DefaultPos.x + 0.04f, DefaultPos.y, DefaultPos.z - 0.42f);
		ReloadRot = new Vector3 (DefaultRot.x + 6.7f, DefaultRot.y - 28, DefaultRot.z + 345);

	}

	private void Update () {
		if (TweenToReloadPos){
			// Lerp with Time.deltaTime * 8 closes a fraction of the remaining gap on each frame,
			// about 13% at 60 fps. The weapon eases in and slows as it nears the pose.
			Weapon.transform.localRotation = Quaternion.Lerp (Weapon.transform.localRotation, Quaternion.Euler (ReloadRot), Time.deltaTime * CameraMoveSmooth);
			Weapon.transform.localPosition = Vector3.Lerp (Weapon.transform.localPosition, ReloadPos, Time.deltaTime * CameraMoveSmooth);
		} else {
			Weapon.transform.localRotation = Quaternion.Lerp (Weapon.transform.localRotation, Quaternion.Euler (DefaultRot), Time.deltaTime * CameraMoveSmooth);
			Weapon.transform.localPosition = Vector3.Lerp (Weapon.transform.localPosition, DefaultPos, Time.deltaTime * CameraMoveSmooth);
		}
	}

	public void Reload(){
		TweenToReloadPos = true;
		// Invoke waits in scaled time, so the return to the default pose is delayed while
		// timeScale is 0.
		Invoke ("ToNormal", WeaponsMngr.SelectedWeapon.ReloadTime);
	}

	public void ToNormal(){
		TweenToReloadPos = false;
	}
}
