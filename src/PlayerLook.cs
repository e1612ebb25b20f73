/*
 * Turns the view from keyboard axes or touch drags while the game has started and movement is not
 * locked. Input accumulates into target pitch and yaw, scaled by sensivity and divided by the zoom
 * slider value, so a higher value turns more slowly. The targets are clamped to the
 * PlayerLookLimit on the "PlayerPos" object. The rotation eases toward them in unscaled time, so
 * it keeps working while timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerLook : MonoBehaviour {

	public PlayScreenController PlayScreenCtrl;
	public Slider ZoomSlider;
	public float sensivity;

	/// <summary>
	/// Finger that began in the left 20% of the screen. Its drags do not turn the view.
	/// int.MinValue means no such finger.
	/// </summary>
	private int ZoomTouchId = int.MinValue;
	private float PlayerYTargetAngle, PlayerXTargetAngle;
	private float OffsetX, OffsetY;
	private bool DontMove;
    private PlayerLookLimit PlayerLimit;


    private void Start () {
        // PlayerPrefs returns 0 for a missing key, and a sensivity of 0 leaves every input change
        // at zero.
        sensivity = PlayerPrefs.GetFloat("sensivityvalue");
		OffsetX = transform.rotation.eulerAngles.x;
		// Starting angles; the targets and limits are offsets from these.
		OffsetY = transform.rotation.eulerAngles.y;

        PlayerLimit = GameObject.FindGameObjectWithTag("PlayerPos").GetComponent<PlayerLookLimit>();
	}

	private void Update () {
		if (!PlayScreenCtrl.IsGameStarted || DontMove) {
			return;
		}

		//bilgisayarda çalışan multicalin rotasyon ayarını yapıyor
		if (Input.GetAxisRaw ("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0) {
			PlayerYTargetAngle += Input.GetAxisRaw("Horizontal") * sensivity * Time.unscaledDeltaTime / ZoomSlider.value;
			PlayerXTargetAngle -= Input.GetAxisRaw ("Vertical") * sensivity * Time.unscaledDeltaTime / ZoomSlider.value;
		}

		//mobilde çalışan multicalin rotasyon ayarını yapıyor
		if (Input.touches.Length > 0) {
			foreach (Touch touch in Input.touches) {

				if (touch.phase == TouchPhase.Began) {
					if (touch.position.x < Screen.width * 0.2f) {
						ZoomTouchId = touch.fingerId;
					}
				}

				if (touch.phase == TouchPhase.Moved && touch.fingerId != ZoomTouchId) {
					Vector2 vec = touch.deltaPosition;
					PlayerYTargetAngle += vec.x * sensivity * Time.unscaledDeltaTime /ZoomSlider.value;
					PlayerXTargetAngle -= vec.y * sensivity * Time.unscaledDeltaTime /ZoomSlider.value;
				}

				if (touch.phase == TouchPhase.Ended && touch.fingerId == ZoomTouchId) {
					ZoomTouchId = int.MinValue;
				}
			}
		}

        // Yaw is kept within -left to right and pitch within -up to down. For example, left 30 and
        // right 45 allow yaw offsets from -30 to 45 degrees.
        if(PlayerYTargetAngle > PlayerLimit.right){
            PlayerYTargetAngle =  PlayerLimit.right;
        }
        if(PlayerYTargetAngle < PlayerLimit.left * -1){
            PlayerYTargetAngle = PlayerLimit.left * -1;
        }

        if(PlayerXTargetAngle > PlayerLimit.down){
            PlayerXTargetAngle =  PlayerLimit.down;
        }
        if(PlayerXTargetAngle < PlayerLimit.up * -1){
            PlayerXTargetAngle = PlayerLimit.up * -1;
        }
		
		// Moves Time.unscaledDeltaTime * 3 of the way toward the target on each frame, about 5% at
		// 60 fps.
		transform.rotation = Quaternion.Lerp (transform.rotation,Quaternion.Euler (PlayerXTargetAngle + OffsetX,
			PlayerYTargetAngle + OffsetY, 0), Time.unscaledDeltaTime * 3);
	}

	/// <summary>
	/// Lets other code freeze looking; Update returns early while this is true.
	/// </summary>
	internal void LockMove(bool p)
	{
		DontMove = p;
	}
}
