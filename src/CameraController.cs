/*
 * Moves, rotates and zooms an orthographic isometric camera from keyboard and mouse input each
 * frame. Arrow keys pan the camera and A/E turn it in 90-degree steps. The scroll wheel zooms and
 * a middle-button drag pans, but only while MenuSwitch on gameManager reports no menu open. The
 * zoom step depends on the current orthographic size.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	public int cameraVelocity = 500;
	public float cameraZoomStep = 2.0f;
	public Camera IsoCamera;
	private float cameraRotationStep=90.0f;
	private Vector3 oldPos;
	private Vector3 panOrigin;
	public float dragSpeed = 10.0f;
	private bool bDragging;
	public GameObject gameManager;
	public GameObject pauseMenu;

	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		// Keyboard input runs even while a menu is open; only the mouse is gated.
		KeyboardControl();
		if (!gameManager.GetComponent<MenuSwitch>().AnyMenusActive())
		{
			MouseControl();
		}
	}


	void KeyboardControl()
	{
		// Translate works in the camera's local axes, so pans follow its current rotation. With
		// cameraVelocity 500 and a 0.02 s frame, Left moves 10 units left and 4 up.
		if (Input.GetKey(KeyCode.LeftArrow))
		{

			transform.Translate(Vector3.left * cameraVelocity * Time.deltaTime);
			transform.Translate(Vector3.up * cameraVelocity * Time.deltaTime * .4f);
		}
		if (Input.GetKey(KeyCode.RightArrow))
		{
			transform.Translate(Vector3.right * cameraVelocity * Time.deltaTime);
			transform.Translate(Vector3.down * cameraVelocity * Time.deltaTime * .4f);
			


		}


		if (Input.GetKey(KeyCode.UpArrow))
		{
			

			transform.Translate(Vector3.up * cameraVelocity * Time.deltaTime);
			


		}
		if (Input.GetKey(KeyCode.DownArrow))
		{
			

			transform.Translate(Vector3.down * cameraVelocity * Time.deltaTime);
			


		}
		// GetKeyDown fires once per press. RotateAround about the camera's own position turns it
		// in place around the world vertical axis.
		if (Input.GetKeyDown(KeyCode.A))
		{
			{



				transform.RotateAround(transform.position, Vector3.up, cameraRotationStep);
				


			}


		}

		if (Input.GetKeyDown(KeyCode.E))
		{



			transform.RotateAround(transform.position, Vector3.down, cameraRotationStep);



		}

	}
    void MouseControl()
{
		// Picks the zoom step from bands of the current size: below 8.5 gives 1, up to 20 gives 5,
		// up to 50 gives 10, and 50 or more gives 20. The Inspector value is replaced here before
		// it is used.
		if (IsoCamera.orthographicSize < 8.5f)
		{
			cameraZoomStep = 1.0f;
        }

        else if (IsoCamera.orthographicSize >= 8.5f && IsoCamera.orthographicSize < 20)
        {
            cameraZoomStep = 5.0f;
        }
        else if (IsoCamera.orthographicSize >= 20 && IsoCamera.orthographicSize < 50.0f)
        {
            cameraZoomStep = 10.0f;
        }
        else if (IsoCamera.orthographicSize >= 50.0f)
        {
            cameraZoomStep = 20.0f;
        }

    GameObject LabMenu = GameObject.FindGameObjectWithTag("LabMenu");

		GameObject HospitalMenu = GameObject.FindGameObjectWithTag("HospitalMenu");



		if (Input.GetAxis("Mouse ScrollWheel") < 0 )
		{
			// Scrolling down zooms out. A size of 18 becomes 23, and 48 is clamped to 50; sizes
			// stay within 1 to 50.
			IsoCamera.orthographicSize = Mathf.Clamp(IsoCamera.orthographicSize + cameraZoomStep, 1.0f, 50.0f);
		}
		if (Input.GetAxis("Mouse ScrollWheel") > 0)
		{
			IsoCamera.orthographicSize = Mathf.Clamp(IsoCamera.orthographicSize - cameraZoomStep, 1.0f, 50.0f);
		}

		if (Input.GetMouseButtonDown(2))
		{
			bDragging=true;
			// The press stores the start position and the mouse point in viewport units (0 to 1).
			// Each held frame then measures from this fixed origin, so movement does not build up.
			oldPos = transform.position;
			panOrigin = Camera.main.ScreenToViewportPoint(Input.mousePosition);

		}
		if (Input.GetMouseButton(2))
		{
			
			Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition) - panOrigin;
			// A drag across the full screen width with dragSpeed 10 moves the camera 10 world
			// units the opposite way in world x.
			transform.position = oldPos+(-pos*dragSpeed);

		}
		if (Input.GetMouseButtonUp(2))
		{
			bDragging=false;
		}

		

    
	}
}
