using UnityEngine;

//limit hesabı için bu script kullanılıyor
public class PlayerLookLimit : MonoBehaviour {
    public int left;
    public int right;
    public int up;
    public int down;
}
