using UnityEngine;

public class BillboardScript : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		//カメラの座標へ向ける、y軸方向は除外
		Vector3 look_pos = Camera.main.transform.position;
		// Copying our own height keeps the sprite upright, turning only about the y axis instead
		// of tilting toward the camera.
		look_pos.y = this.transform.position.y;
		this.transform.LookAt(look_pos);
	}
}
