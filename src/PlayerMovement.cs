/*
 * Moves a CharacterController each frame from input axes. Horizontal input and jumps are read only
 * while grounded, and gravity is applied every frame, so in the air the last horizontal velocity
 * carries on.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {
	
	public float speed = 6.0f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;
    public AudioClip audio;
    public AudioSource source;
    private Vector3 moveDirection = Vector3.zero;
    void Update() {
        CharacterController controller = GetComponent<CharacterController>();
        if (controller.isGrounded) {
            moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            moveDirection = transform.TransformDirection(moveDirection);
            // A tilted transform would otherwise turn forward input into vertical speed.
            moveDirection.y = 0;
            moveDirection *= speed;
            if (Input.GetButton ("Jump"))
            {
                moveDirection.y = jumpSpeed;
            }
        }
        // moveDirection persists between frames, so gravity builds up. With gravity 20 and a
        // deltaTime of 0.02, y drops by 0.4 per frame.
        moveDirection.y -= gravity * Time.deltaTime;
        controller.Move(moveDirection * Time.deltaTime);
    }
}
