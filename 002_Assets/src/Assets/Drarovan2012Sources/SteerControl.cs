/*
 * Steers the player's car from touches or the left and right arrow keys while isActive is set, and
 * draws an arrow overlay where touches are read. Update turns the input into a direction and ramps
 * an accumulated angle toward it. The angle applied to both front wheel colliders shrinks as speed
 * rises.
 */
using UnityEngine;

public class SteerControl : MonoBehaviour {

	public WheelCollider wheelColliderLeft;
	public WheelCollider wheelColliderRight;
	public GameObject carHood;
	
	public bool isActive;
	
	
	private float GuiScaleX;
	private float GuiScaleY;
	private Texture arrowsTexture;
	private float trackXValue;
    private Rect sliderRec;
    private float hSliderValue = 5.0f;
    private float mainSteer;
    private float oldSteer;

    // Use this for initialization
    void Start ()
	{
        GuiScaleX = Screen.width/100.0f;
        GuiScaleY = Screen.height/100.0f;
        // GUI rectangles count y from the top and touch positions from the bottom, so this strip
        // 70% to 98% down the screen falls within the area Update reads as below 33% of the
        // height.
        sliderRec = new Rect(2 * GuiScaleX, 70 * GuiScaleY, 45 * GuiScaleX, 28 * GuiScaleY);
        hSliderValue = 5.0f;
        mainSteer = 0;
        arrowsTexture = Resources.Load("arrows") as Texture;
	}

	void OnGUI ()
	{
		if(!isActive) return;
        GUI.DrawTexture(sliderRec, arrowsTexture, ScaleMode.StretchToFill, true, 10.0f);
	}
	
	
    void steerOld()
	{
		
		if(!isActive) return;

 
        float value = 0;
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
            {
                if (touch.position.y < 33 * GuiScaleY)
                {
                    if (touch.position.x < 45 * GuiScaleX + 2 * GuiScaleX)
                    {
                        float margin = (45 * GuiScaleX + 2 * GuiScaleX) / 2;
                        value = (touch.position.x - margin)/GuiScaleX;
                    }
                }
            }
        }

        // Keeps about one sixth of the new input and five sixths of the previous steer.
        value -= (value - oldSteer) / 1.2f;
        


        float speedValue = carHood.rigidbody.velocity.magnitude;
        // Below speed 14 the angle is applied in full; above it the angle is divided by speed /
        // 14.
        speedValue = speedValue / 14.0f;


        if (speedValue < 1)
        {
            speedValue = 1;
        }

        oldSteer = value;

        wheelColliderLeft.steerAngle = (value) / speedValue;
        wheelColliderRight.steerAngle = (value) / speedValue;
	}


    void Update()
    {

        if (!isActive) return;

        float value = 0;

        foreach (Touch touch in Input.touches)
        {
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
            {
                // Only touches in the lower third and the left 47% of the screen count; the value
                // is the signed distance from that area's middle in percent of screen width, and
                // the last matching touch wins.
                if (touch.position.y < 33 * GuiScaleY)
                {
                    if (touch.position.x < 45 * GuiScaleX + 2 * GuiScaleX)
                    {
                        float margin = (45 * GuiScaleX + 2 * GuiScaleX) / 2;
                        value = (touch.position.x - margin) / GuiScaleX;
                    }
                }
            }
        }





        // Arrow keys override touch input, and right wins when both are held.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            value = -1;
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            value = 1;
        }


        float dampConst = 32.0f;
        // Only the sign of value is used: held input moves mainSteer 32 degrees per second in that
        // direction.
        if (value > 0)
        {
            mainSteer += dampConst * Time.deltaTime;
        }
        else if (value < 0)
        {
            mainSteer -= dampConst * Time.deltaTime;
        }

        // With no input the angle returns toward the centre at the same rate, snapping to 0 once
        // within 0.3.
        if (value == 0)
        {
            if(Mathf.Abs(mainSteer) < 0.3)
            {
                mainSteer = 0;
            }

            if(mainSteer > 0)
            {
                mainSteer -= dampConst * Time.deltaTime;
            }

            if(mainSteer < 0)
            {
                mainSteer += dampConst * Time.deltaTime;
            }          
        }


        float maxSteer = 25;


        if(mainSteer > maxSteer)
        {
            mainSteer = maxSteer;
        }

        if (mainSteer < -maxSteer)
        {
            mainSteer = -maxSteer;
        }

        

        float speedValue = carHood.rigidbody.velocity.magnitude;
        speedValue = speedValue / 1.6f;

        if(speedValue > maxSteer)
        {
            speedValue = maxSteer;
        }

        // Speed cuts the applied angle by up to half: at rest mainSteer is used in full, while at
        // speed 40 or more (40 / 1.6 = 25) a full 25 becomes 25 × 25 / 50 = 12.5.
        float steerValue = maxSteer * mainSteer / (maxSteer + speedValue);

        wheelColliderLeft.steerAngle = steerValue;
        wheelColliderRight.steerAngle = steerValue;
    }
	
	/// <summary>
	/// Also hides the overlay, because OnGUI checks the same flag.
	/// </summary>
	private void setActive(bool x)
	{
		isActive = x;
	}

}
