using UnityEngine;

public class CameraMove : MonoBehaviour {

    public Transform CameraTarget;

    public const float CAMERA_LERP_SPEED = 2;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (CameraTarget != null)
        {
            Vector3 position = Vector2.Lerp(transform.position, CameraTarget.transform.position, CAMERA_LERP_SPEED * Time.deltaTime);
            position.z = -10;
            transform.position = position;
        }
	}
}
