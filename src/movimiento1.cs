/*
 * Runs the same CharacterController run, jump and gravity loop as movimiento, but without
 * referencia. There is no LookAt and no distance correction, and distancia is never set here.
 */
using UnityEngine;

public class movimiento1 : MonoBehaviour {
    public float speed = 6.0F;
    public float jumpSpeed = 8.0F;
    public float gravity = 20.0F;
    private Vector3 moveDirection = Vector3.zero;
    public bool isGrounded;
    public bool agachado;
    public float distancia;


    // Use this for initialization
    void Start()
    {
        // Setting a time scale of 2 doubles Time.deltaTime and so speeds up every movement and
        // timer.
        Time.timeScale = 2;
    }
	
	// Update is called once per frame
	void Update () {

        CharacterController controller = GetComponent<CharacterController>();
        isGrounded = controller.isGrounded;
		
		if (controller.isGrounded) {
            
			if(Input.GetKeyDown("w"))
            {
				this.audio.Play();
				moveDirection.y = jumpSpeed;
            }
			else
				moveDirection = transform.TransformDirection( new Vector3(-speed, 0,0));
			
			
			for ( int i =0; i < Input.touchCount;i++){
				if(Input.GetTouch (i).phase == TouchPhase.Began && Input.GetTouch (i).position.x>Screen.width/2){
						this.audio.Play();
						moveDirection.y = jumpSpeed;
				}else if (moveDirection.y != jumpSpeed){
						moveDirection = transform.TransformDirection( new Vector3(-speed, 0,0));
				}
			}
		} 
		// Gravity is subtracted every frame, including grounded ones, which keeps the controller
		// pressed down for its isGrounded check.
		moveDirection.y -= gravity * Time.deltaTime;
		
        controller.Move(moveDirection * Time.deltaTime);
	}
}
