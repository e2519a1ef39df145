/*
 * Follows the car1 object from behind with damped yaw and height, and widens the field of view as
 * the car speeds up. Start reads MyCar, activates selectedCar1 and finds car1, so car has to be
 * set before LateUpdate and FixedUpdate use it. FixedUpdate sets the target yaw in rotationVector
 * from the car's heading and direction of travel, and LateUpdate eases the camera toward it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

 
[AddComponentMenu ("Camera-Control/Smooth Follow")]
public class smoothcameracshar : MonoBehaviour {
	
	
	private Transform car;

	
	private float wantedAngle;
	private float currentHeight;
	
	public float distance = 10.0f;
	public float height = 5.0f;

	private float speed = 1.0f;
	
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
    private float DefaultFOV =60f;
	private float zoomRatio =0.5f;
	
	

	 
	public Vector3 rotationVector;
	private int angle;


	
	 
    public GameObject selectedCar1;
	int i ;
	
	void Start () {    

		
		int	CarId = PlayerPrefs.GetInt("MyCar"); 
		
			
		    
			// Every choice drives the one car here, an object named "car1" in the scene.
			if(CarId>=0){
				selectedCar1.SetActive(true);
			    
				 car=GameObject.Find("car1").transform;
			}
			
			
			
		
		
	}
	
	
	void LateUpdate () {
		wantedAngle = rotationVector.y + angle;        
		float wantedHeight = car.position.y + height;
		float currentAngle = transform.localEulerAngles.y;
		currentHeight = transform.position.y;
		
		// Each frame the lerps cover a fraction rotationDamping*deltaTime*speed of the remaining
		// gap. At 60 fps with damping 3 that is 0.05, or about 5% per frame. LerpAngle turns the
		// short way around 360.
		currentAngle = Mathf.LerpAngle (currentAngle, wantedAngle, rotationDamping * Time.deltaTime * speed);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime * speed);
		
		
		Quaternion currentRotation = Quaternion.Euler (0, currentAngle, 0);
		
		// The camera sits distance units behind the car along the damped yaw, rises to the damped
		// height, then aims at it.
		transform.position = car.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
				
		
		transform.LookAt (car);



	}
	
	 

	
	
	
	void FixedUpdate() {
		 
		// When the car moves backward along its own forward axis faster than 0.5 units per second,
		// the target yaw flips 180 degrees, which keeps the camera behind the direction of travel.
		if(car.InverseTransformDirection(car.GetComponent<Rigidbody>().velocity).z<-.5){
			
			rotationVector.y = car.eulerAngles.y+180;
			
		} 
		else {

			rotationVector.y = car.eulerAngles.y; 
		}
		


		float currentSpeed = car.GetComponent<Rigidbody>().velocity.magnitude;		
		// At 20 units per second, the field of view is 60 + 20*0.5 = 70 degrees.
		GetComponent<Camera>().fieldOfView = DefaultFOV + currentSpeed * zoomRatio;	
	}
	
	
 


}
