/*
 * Plays run, jump and slide clips for a character model whose parent carries movimiento, and
 * writes agachado back to it. A model whose character number differs from STATICS.CHARACTER
 * destroys itself on start.
 */
using UnityEngine;

public class animacionPlayer : MonoBehaviour {
    public int character;
	// Use this for initialization
	void Start () {
        if (STATICS.CHARACTER != character)
        {
            Destroy(this.gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
        // The parent must carry a movimiento component; it is looked up again every frame.
        movimiento movement = this.transform.parent.gameObject.GetComponent<movimiento>();
        bool isSliding = this.animation.IsPlaying("Slide2");
        if(!isSliding) { isSliding = this.animation.IsPlaying("Slide"); }
        // agachado is overwritten each frame, so it is true only while Slide or Slide2 is playing.
        movement.agachado = isSliding;

        if (!movement.isGrounded)
        {

            this.animation.Play("Jump");  
        }
        else
        {
            // Run is restarted only when no slide clip is playing, so a slide finishes before
            // running resumes.
            if(!(this.animation.IsPlaying("Slide2")) && !(this.animation.IsPlaying("Slide")) && movement.isGrounded)
            this.animation.Play("Run");
        }
		
		if (Input.GetKeyDown("s") && movement.isGrounded) {
			// The integer overload of Random.Range excludes its upper bound, giving 0 or 1 and an
			// even choice between the two slide clips.
			int randomnum=Random.Range(0,2);
			this.audio.Play();
			if(randomnum==0)
				this.animation.Play("Slide");
			else
				this.animation.Play("Slide2");
			
		}
		for ( int i =0; i < Input.touchCount;i++){
			if(Input.GetTouch (i).phase == TouchPhase.Began){
				// Touches on the left half slide, matching the "s" key; movimiento treats
				// right-half touches as jumps.
				if(Input.GetTouch (i).position.x <= Screen.width/2){
					if(movement.isGrounded){
						int randomnum=Random.Range(0,2);
						this.audio.Play();
						if(randomnum==0)
							this.animation.Play("Slide");
						else
							this.animation.Play("Slide2");
				 }

				}}}
	   }
}
