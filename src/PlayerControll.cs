/*
 * Moves the horse with a CharacterController from the joystick angle and the arrow keys on each
 * physics step, and plays matching walk, run or idle animations and sounds. Two hold states come
 * from press and release handlers: fastState from RunFastDown/RunFastUp and btnAState from
 * ButtonADown/ButtonAUp. Each press handler refuses to set its flag while the other is set, so at
 * most one is true. AnimalDied sets deathState, which stops all input handling. moveDirection is
 * shared: the direction handlers set it when grounded, and FixedUpdate keeps applying it with
 * gravity while airborne.
 */
using UnityEngine;


public class PlayerControll : MonoBehaviour {
	#region Properties
	
	public JoystickCircle joystickCircle;

	CharacterController controller;
	bool fastState;
	bool btnAState;

    bool deathState;

    public AudioClip runClip;
    public AudioClip walkClip;
    public AudioClip dinoClip;

    private GameObject backPivot;
    private Camera mainCamera;

    private int countAnimation = 0;
    private float preTime = 0;
	
	public float maxForwardSpeed = 6.0f;
	public float maxBackwardSpeed = 3.0f;
	public float maxSidestepSpeed = 4.0f;
	public float maxRunSpeed = 15.0f;
	
	private Vector3 moveDirection = Vector3.zero;
	
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	
	#endregion 
	#region Methods
	// Use this for initialization
	void Start () {
        backPivot = GameObject.Find("backPivot");
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        // The main camera starts off and is switched on by the first movement handler that runs.
        mainCamera.gameObject.SetActive(false);
        // Looping lets idle keep running between the repeated Play calls in FixedUpdate.
        GetComponent<Animation>()["Horse_Idle"].wrapMode = WrapMode.Loop;
		controller = GetComponent<CharacterController>();
	}

    void AnimalDied(bool diedState)
    {
        deathState = diedState;
    }
	
	void FixedUpdate () {

        // Airborne only. Each step adds gravity to the vertical speed, for example 20 * 0.02 = 0.4
        // units/s per step at a 0.02 s fixed step, and keeps the last horizontal velocity.
        if (!controller.isGrounded)
        {
            moveDirection.y -= gravity * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);
        }
        
        // Converts the joystick angle from radians to degrees, giving a range of roughly -180 to
        // 180 with 0 meaning up.
        float angle = joystickCircle.outputAngleRad * Mathf.Rad2Deg;
        float force = joystickCircle.outputForce;

        if (!deathState)
        {
            // Each joystick sector is 90 degrees wide and needs force above 0.8. For example,
            // outputAngleRad 1.0 gives about 57.3 degrees, which falls inside 45 to 135, so
            // RightOperation runs.
            if (angle > -45 && angle < 45 && force > 0.8f)
            {
                UpOperation();
            }
            else if (angle > 45 && angle < 135 && force > 0.8f)
            {
                RightOperation();
            }
            else if (angle > -135 && angle < -45 && force > 0.8f)
            {
                LeftOperation();
            }
            else if ((angle < -135 && angle > -180 || angle > 135 && angle < 180) && force > 0.8f)
            {
                DownOperation();
            }
            else
            {
                // Idle plays only when no direction is held hard enough and neither hold state is
                // on.
                if (!fastState && !btnAState)
                    GetComponent<Animation>().Play("Horse_Idle");
            }

			// Keys are read after the joystick in the same step, so a key can replace the
			// joystick's animation or add a second move within one step.
			if(Input.GetKey( KeyCode.UpArrow )){
				UpOperation();
			}
			else if(Input.GetKey( KeyCode.DownArrow) ){
				DownOperation();
			}
			else if(Input.GetKey( KeyCode.LeftArrow) ){
				LeftOperation();
			}
			else if(Input.GetKey( KeyCode.RightArrow )){
				RightOperation();
			}
			else if(Input.GetKey( KeyCode.Space )){
				ButtonAFun();
			}

	        // The hold states run on each step on top of any direction input. Space calls
	        // ButtonAFun directly without setting btnAState.
	        if (fastState && !btnAState)
	            RunFastAttack();
	        else if ((!fastState) && btnAState)
	            ButtonAFun();
        }
	}

    void UpOperation()
    {
        // Forward walk moves only when neither hold state is set; during a hold state the run
        // handlers move forward instead.
        if (!fastState && !btnAState)
        {
            mainCamera.gameObject.SetActive(true);
            GetComponent<Animation>()["Horse_Walk"].wrapMode = WrapMode.Once;
            GetComponent<Animation>()["Horse_Walk"].speed = 1;
            GetComponent<Animation>().Play("Horse_Walk");
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().clip = walkClip;
                GetComponent<AudioSource>().pitch = 0.6f;
                GetComponent<AudioSource>().Play();
            }
            if (controller.isGrounded)
            {
                // Moves only on the ground; in the air FixedUpdate carries the last velocity
                // under gravity.
                moveDirection = new Vector3(0, 0, 0.5f);
                // TransformDirection turns the local forward step into world space. Multiplied by
                // maxForwardSpeed 6, it gives 3 units/s.
                moveDirection = transform.TransformDirection(moveDirection);
                moveDirection *= maxForwardSpeed;
                // The small downward part keeps the controller touching the ground, so isGrounded
                // stays true on the next step.
                moveDirection.y -= gravity * Time.deltaTime;
                controller.Move(moveDirection * Time.deltaTime);
            }
        }
    }

    void RightOperation()
    {
        if (!fastState && !btnAState)
        {
            mainCamera.gameObject.SetActive(true);
            GetComponent<Animation>()["Horse_Walk"].wrapMode = WrapMode.Once;
            GetComponent<Animation>()["Horse_Walk"].speed = 1;
            GetComponent<Animation>().Play("Horse_Walk");
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().clip = walkClip;
                GetComponent<AudioSource>().pitch = 0.6f;
                GetComponent<AudioSource>().Play();
            }
        }
        // Unlike Up and Down, turning moves and rotates even during a hold state. The local (0.5,
        // 0, 0.5) times maxSidestepSpeed 4 gives (2, 0, 2), about 2.8 units/s diagonally
        // forward-right.
        if (controller.isGrounded)
        {
            moveDirection = new Vector3(0.5f, 0, 0.5f);
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= maxSidestepSpeed;
            moveDirection.y -= gravity * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);
        }
        RotateCharacter(0, 10f, 0);
    }

    void LeftOperation()
    {
        if (!fastState && !btnAState)
        {
            mainCamera.gameObject.SetActive(true);
            GetComponent<Animation>()["Horse_Walk"].wrapMode = WrapMode.Once;
            GetComponent<Animation>()["Horse_Walk"].speed = 1;
            GetComponent<Animation>().Play("Horse_Walk");
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().clip = walkClip;
                // Left plays the walk sound at pitch 1; the other walk handlers use 0.6.
                GetComponent<AudioSource>().pitch = 1f;
                GetComponent<AudioSource>().Play();
            }
        }
        if (controller.isGrounded)
        {
            moveDirection = new Vector3(-0.5f, 0, 0.5f);
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= maxSidestepSpeed;
            moveDirection.y -= gravity * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);
        }
        RotateCharacter(0, -10, 0);
    }

    void DownOperation()
    {
        if (!fastState && !btnAState)
        {
            mainCamera.gameObject.SetActive(true);
            GetComponent<Animation>()["Horse_Walk"].wrapMode = WrapMode.Once;
            GetComponent<Animation>()["Horse_Walk"].speed = 1;
            GetComponent<Animation>().Play("Horse_Walk");
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().clip = walkClip;
                GetComponent<AudioSource>().pitch = 0.6f;
                GetComponent<AudioSource>().Play();
            }
            if (controller.isGrounded)
            {
                moveDirection = new Vector3(0, 0, -0.5f);
                moveDirection = transform.TransformDirection(moveDirection);
                // Local (0, 0, -0.5) times maxBackwardSpeed 3 moves the horse back at 1.5 units/s.
                moveDirection *= maxBackwardSpeed;
                moveDirection.y -= gravity * Time.deltaTime;
                controller.Move(moveDirection * Time.deltaTime);
            }
        }
    }

    void RotateCharacter(float x, float y, float z)
    {
        Vector3 difference;
        Quaternion rotation;

        // Facing comes from the flat direction from backPivot to this object, so the yaw follows
        // where the pivot sits rather than the current rotation.
        difference = this.gameObject.transform.position - this.backPivot.transform.position;
        difference.y = 0;
        rotation = Quaternion.LookRotation(difference);
        // The y offset (+10 for right, -10 for left) turns the target past that direction.
        rotation *= Quaternion.Euler(x, y, z);

        // Each call, Slerp covers a fraction Time.deltaTime * 3 of the remaining turn, for example
        // 0.06 at a 0.02 s step.
        this.gameObject.transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 3.0f);
    }

    void RunFastDown()
    {
        // Ignored while btnAState is held, which keeps the two hold states exclusive.
        if (!btnAState)
            fastState = true;
    }

    void RunFastUp()
    {
        fastState = false;
    }

    /// <summary>
    /// RunFastAttack and ButtonAFun share the run animation and speed (0.5 * 15 = 7.5 units/s) and
    /// differ only in sound pitch, 2.2 against 1.2.
    /// </summary>
    void RunFastAttack()
    {
        mainCamera.gameObject.SetActive(true);
        GetComponent<Animation>().Play("Horse_Run");
        if (!GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().clip = runClip;
            GetComponent<AudioSource>().pitch = 2.2f;
            GetComponent<AudioSource>().Play();
        }
        if (controller.isGrounded)
        {
            moveDirection = new Vector3(0, 0, 0.5f);
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= maxRunSpeed;

            moveDirection.y -= gravity * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);
        }
    }

    void ButtonADown()
    {
        if (!fastState)
            btnAState = true;
    }

    void ButtonAUp()
    {
        btnAState = false;
    }

    void ButtonAFun()
    {
        mainCamera.gameObject.SetActive(true);
        GetComponent<Animation>().Play("Horse_Run");
        if (!GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().clip = runClip;
            GetComponent<AudioSource>().pitch = 1.2f;
            GetComponent<AudioSource>().Play();
        }
        if (controller.isGrounded)
        {
            moveDirection = new Vector3(0, 0, 0.5f);
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= maxRunSpeed;
            moveDirection.y -= gravity * Time.deltaTime;
            controller.Move(moveDirection * Time.deltaTime);
        }
    }
	
	#endregion
}
