/*
 * Drives a four-wheel car from throttle and brake flags and, when the race starts, sets its engine
 * torque, brakes, suspension, center of mass and mass from values stored in PlayerPrefs. The car
 * counts as the human player's when its name equals "inRaceCar" plus the stored HumanPlayerName.
 * Otherwise each setting is read from a key that ends with the car's own name. Gas, GasStop, Brake
 * and BrakeStop only set the gas and breaks flags and torqueFactor, and Update turns these into
 * motor and brake torque on the four WheelColliders on every frame. The setup methods depend on
 * humanPlayerName, which Start loads, so Start has to run before raceStarted.
 */
using System;

public class AddTorque : UnityEngine.MonoBehaviour
{
    public UnityEngine.WheelCollider wheelColliderRightRear;

    public UnityEngine.WheelCollider wheelColliderLeftRear;

    public UnityEngine.WheelCollider wheelColliderLeft;

    public UnityEngine.WheelCollider wheelColliderRight;

    public UnityEngine.Transform wheelMesh1;

    public UnityEngine.Transform wheelMesh2;

    public UnityEngine.Transform wheelMesh3;

    public UnityEngine.Transform wheelMesh4;

    public UnityEngine.GameObject menu;

    public UnityEngine.AudioSource carAudioSource;

    public UnityEngine.GameObject car;

    private object rotationy;

    /// <summary>
    /// Throttle flag: Gas sets it to 1, and Start and GasStop set it to 0. It is boxed, so Update
    /// compares it through the Boo runtime equality operator.
    /// </summary>
    public object gas;

    public object breaks;

    /// <summary>
    /// raceStarted and resume set this to 1, and raceOver and pause set it to 0. OnGUI is the only
    /// method that reads it.
    /// </summary>
    private object showUI;

    /// <summary>
    /// Scales every motor torque. It starts at 1, and setTorque replaces it with an engine factor
    /// times a car-type factor; for example, engine 2 on car type 1 gives 1.17 × 0.9 = 1.053.
    /// </summary>
    private float engineTorqueVal;

    /// <summary>
    /// Brake torque put on all four wheels while braking above walking speed. It is 50 until
    /// setBrakes picks a value from 150 to 300.
    /// </summary>
    private float brakesVal;

    public float brakeFactor;

    /// <summary>
    /// Throttle ramp. Gas holds it between 0.25 and 1, and GasStop resets it to 0.
    /// </summary>
    public float torqueFactor;

    public float rightFrontRPM;

    public float leftFrontRPM;

    /// <summary>
    /// Screen width in hundredths, so one unit is one percent of the screen; a screen 1280 pixels
    /// wide gives 12.8.
    /// </summary>
    private float GuiScaleX;

    private float GuiScaleY;

    private int isPlayingSound;

    /// <summary>
    /// Becomes 1 when the brake is held at a speed of 1 or less, which switches braking into
    /// reverse. It stays 1 until Gas clears it, so the car keeps reversing even after it passes
    /// that speed.
    /// </summary>
    private int isRevShift;

    private string humanPlayerName;

    /// <summary>
    /// Car type index. It is -1 until Start reads it, and Update uses it to choose front-wheel
    /// drive or all-wheel drive.
    /// </summary>
    private int carPrefabId;

    public AddTorque()
    {
        this.engineTorqueVal = 1;
        this.brakesVal = 50;
        this.carPrefabId = -1;
    }

    public virtual void Start()
    {
        this.humanPlayerName = UnityEngine.PlayerPrefs.GetString("HumanPlayerName");
        this.showUI = 0;
        this.gas = 0;
        // The human car reads the hood the player chose, and an opponent reads the car type stored
        // under its own name.
        if (this.car.name.CompareTo("inRaceCar" + this.humanPlayerName) == 0)
            this.carPrefabId = UnityEngine.PlayerPrefs.GetInt("PlayerSetHood");
        else
            this.carPrefabId = UnityEngine.PlayerPrefs.GetInt("OpoCar" + this.car.name);
    }

    public virtual void Awake()
    {
        this.GuiScaleX = (float)UnityEngine.Screen.width / 100;
        this.GuiScaleY = (float)UnityEngine.Screen.height / 100;
        // This replaces any menu reference set in the Inspector with the object named "menu".
        this.menu = UnityEngine.GameObject.Find("menu");
    }

    public virtual void OnGUI()
    {
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.showUI, 0))
            return;
    }

    public virtual void Brake()
    {
        this.breaks = 1;
    }

    public virtual void BrakeStop()
    {
        this.breaks = 0;
    }

    public virtual void Gas()
    {
        this.gas = 1;
        this.isRevShift = 0;
        // Each call adds the frame time. Right after GasStop the value is 0, so the first call
        // jumps to the 0.25 floor; if Gas is then called every frame, the value reaches 1 after
        // about 0.75 seconds of frame time.
        this.torqueFactor += UnityEngine.Time.deltaTime;
        if (this.torqueFactor > 1)
            this.torqueFactor = 1;
        if (this.torqueFactor < 0.25)
            this.torqueFactor = 0.25f;
    }

    public virtual void GasStop()
    {
        this.gas = 0;
        this.torqueFactor = 0;
    }

    public virtual void Update()
    {
        float engineTorque;
        // Adds a constant downward push of 2.7 on every frame, whatever the input.
        this.car.rigidbody.AddForce(UnityEngine.Vector3.down * 2.7f);
        // Gas wins: when gas is 1, all brakes are released even if breaks is also 1.
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.gas, 1))
        {
            this.wheelColliderLeft.brakeTorque = 0;
            this.wheelColliderRight.brakeTorque = 0;
            this.wheelColliderRightRear.brakeTorque = 0;
            this.wheelColliderLeftRear.brakeTorque = 0;
            // Example: with engineTorqueVal 1.053 and torqueFactor 0.5, this gives 52.65.
            engineTorque = 100 * this.engineTorqueVal * this.torqueFactor;
            // Car types 0 to 2 drive only the front wheels and force the rear motor torque to 0.
            // Types 3 and up split the torque with a front factor of 90 and a rear factor of 20.
            if (this.carPrefabId < 3)
            {
                // Torque is only ever raised here. A negative reverse torque left over from
                // braking is replaced at once, while a higher value that is already set stays.
                if (this.wheelColliderLeft.motorTorque < engineTorque)
                    this.wheelColliderLeft.motorTorque = engineTorque;
                if (this.wheelColliderRight.motorTorque < engineTorque)
                    this.wheelColliderRight.motorTorque = engineTorque;
                this.wheelColliderRightRear.motorTorque = 0;
                this.wheelColliderLeftRear.motorTorque = 0;
            }
            else
            {
                engineTorque = 90 * this.engineTorqueVal * this.torqueFactor;
                if (this.wheelColliderLeft.motorTorque < engineTorque)
                    this.wheelColliderLeft.motorTorque = engineTorque;
                if (this.wheelColliderRight.motorTorque < engineTorque)
                    this.wheelColliderRight.motorTorque = engineTorque;
                engineTorque = 20 * this.engineTorqueVal * this.torqueFactor;
                if (this.wheelColliderRightRear.motorTorque < engineTorque)
                    this.wheelColliderRightRear.motorTorque = engineTorque;
                if (this.wheelColliderLeftRear.motorTorque < engineTorque)
                    this.wheelColliderLeftRear.motorTorque = engineTorque;
            }
        }
        else
        {
            // Coasting, with both flags at 0: the engine sound stops and all motor and brake
            // torque is released, so the car rolls freely.
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.breaks, 0) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.gas, 0))
            {
                if (this.car.audio.isPlaying)
                    this.car.audio.Stop();
                this.wheelColliderRightRear.brakeTorque = 0;
                this.wheelColliderLeftRear.brakeTorque = 0;
                this.wheelColliderRight.brakeTorque = 0;
                this.wheelColliderLeft.brakeTorque = 0;
                this.wheelColliderRight.motorTorque = 0;
                this.wheelColliderLeft.motorTorque = 0;
                this.wheelColliderRightRear.motorTorque = 0;
                this.wheelColliderLeftRear.motorTorque = 0;
            }
            else
            {
                // Brake held without gas. At low speed this becomes reverse; otherwise every wheel
                // gets brakesVal and loses its motor torque.
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.breaks, 1) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.gas, 0))
                {
                    if (this.car.audio.isPlaying)
                        this.car.audio.Stop();
                    if (UnityEngine.Mathf.Abs(this.car.rigidbody.velocity.magnitude) <= 1)
                        this.isRevShift = 1;
                    if (this.isRevShift == 0)
                    {
                        this.wheelColliderRight.brakeTorque = this.brakesVal;
                        this.wheelColliderLeft.brakeTorque = this.brakesVal;
                        this.wheelColliderRightRear.brakeTorque = this.brakesVal;
                        this.wheelColliderLeftRear.brakeTorque = this.brakesVal;
                        this.wheelColliderRight.motorTorque = 0;
                        this.wheelColliderLeft.motorTorque = 0;
                        this.wheelColliderRightRear.motorTorque = 0;
                        this.wheelColliderLeftRear.motorTorque = 0;
                    }
                    else
                    {
                        // Reverse uses -50 times engineTorqueVal at the front and -80 at the rear,
                        // with the brakes released; with engineTorqueVal 1.1 that is -55 and -88.
                        this.wheelColliderRight.motorTorque = -50 * this.engineTorqueVal;
                        this.wheelColliderLeft.motorTorque = -50 * this.engineTorqueVal;
                        this.wheelColliderLeftRear.motorTorque = -80 * this.engineTorqueVal;
                        this.wheelColliderRightRear.motorTorque = -80 * this.engineTorqueVal;
                        this.wheelColliderLeft.brakeTorque = 0;
                        this.wheelColliderRight.brakeTorque = 0;
                        this.wheelColliderRightRear.brakeTorque = 0;
                        this.wheelColliderLeftRear.brakeTorque = 0;
                    }
                }
            }
        }

    }

    public virtual void raceStarted()
    {
        // showUI is set first, and then each setter reads PlayerPrefs again on its own to apply
        // the stored setup.
        this.showUI = 1;
        this.setTorque();
        this.setBrakes();
        this.setSuspension();
        this.setWheel();
        this.setCenterOfMass();
        this.setWeight();
    }

    public virtual void raceOver()
    {
        this.showUI = 0;
    }

    public virtual void pause()
    {
        this.showUI = 0;
    }

    public virtual void resume()
    {
        this.showUI = 1;
    }

    public virtual void setTorque()
    {
        int EngineType;
        int carType;
        if (this.car.name.CompareTo("inRaceCar" + this.humanPlayerName) == 0)
        {
            EngineType = UnityEngine.PlayerPrefs.GetInt("PlayerSetEngine");
            carType = UnityEngine.PlayerPrefs.GetInt("PlayerSetHood");
        }
        else
        {
            EngineType = UnityEngine.PlayerPrefs.GetInt("OpoTorque" + this.car.name);
            carType = UnityEngine.PlayerPrefs.GetInt("OpoCar" + this.car.name);
        }

        // For a car type outside 0 to 5 this stays 0, so any engine type from 0 to 4 then sets
        // engineTorqueVal to 0. An engine type outside 0 to 4 leaves the earlier engineTorqueVal
        // in place.
        float outputDecrease = 0;
        if (carType == 0)
            outputDecrease = 0.8f;
        if (carType == 1)
            outputDecrease = 0.9f;
        if (carType == 2)
            outputDecrease = 0.95f;
        if (carType == 3)
            outputDecrease = 0.9f;
        if (carType == 4)
            outputDecrease = 1.02f;
        if (carType == 5)
            outputDecrease = 1.12f;
        if (EngineType == 0)
            this.engineTorqueVal = 1.1f * outputDecrease;
        if (EngineType == 1)
            this.engineTorqueVal = 1.14f * outputDecrease;
        if (EngineType == 2)
            this.engineTorqueVal = 1.17f * outputDecrease;
        if (EngineType == 3)
            this.engineTorqueVal = 1.2f * outputDecrease;
        if (EngineType == 4)
            this.engineTorqueVal = 1.12f * outputDecrease;
    }

    public virtual void setBrakes()
    {
        int BrakeType;
        if (this.car.name.CompareTo("inRaceCar" + this.humanPlayerName) == 0)
            BrakeType = UnityEngine.PlayerPrefs.GetInt("PlayerSetBrakes");
        else
        {
            BrakeType = UnityEngine.PlayerPrefs.GetInt("OpoBrake" + this.car.name);
            UnityEngine.Debug.Log("Kasper Log Car name:" + this.car.name + " Brakes :" + BrakeType);
        }

        // A brake type outside 0 to 3 keeps the current brakesVal, which is 50 at first.
        if (BrakeType == 0)
            this.brakesVal = 150;
        if (BrakeType == 1)
            this.brakesVal = 200;
        if (BrakeType == 2)
            this.brakesVal = 250;
        if (BrakeType == 3)
            this.brakesVal = 300;
    }

    public virtual void setSuspension()
    {
        int suspennsionType;
        int carType;
        if (this.car.name.CompareTo("inRaceCar" + this.humanPlayerName) == 0)
        {
            carType = UnityEngine.PlayerPrefs.GetInt("PlayerSetHood");
            suspennsionType = UnityEngine.PlayerPrefs.GetInt("PlayerSetSuspension");
        }
        else
        {
            carType = UnityEngine.PlayerPrefs.GetInt("OpoCar" + this.car.name);
            suspennsionType = UnityEngine.PlayerPrefs.GetInt("OpoSusp" + this.car.name);
        }

        float carConstant;
        int damper;
        int spring;
        // Each suspension type sets the suspension travel, the damper and the spring, and car
        // types above 2 use their own set of values. For example, suspension type 3 on car type 4
        // gives 0.16, 240 and 14000.
        if (suspennsionType == 0)
        {
            carConstant = 0.3f;
            damper = 60;
            spring = 6000;
            if (carType > 2)
            {
                carConstant = 0.25f;
                damper = 160;
                spring = 13000;
            }
        }
        else if (suspennsionType == 1)
        {
            carConstant = 0.25f;
            damper = 90;
            spring = 7000;
            if (carType > 2)
            {
                carConstant = 0.22f;
                damper = 110;
                spring = 9000;
            }

            // WheelFrictionCurve is a struct, so it is copied, changed and assigned back. Only the
            // two front wheels get stiffness 2, and only with suspension type 1.
            UnityEngine.WheelFrictionCurve WheelFriction = this.wheelColliderLeft.forwardFriction;
            WheelFriction.stiffness = 2;
            this.wheelColliderLeft.forwardFriction = WheelFriction;
            this.wheelColliderRight.forwardFriction = WheelFriction;
        }
        else if (suspennsionType == 2)
        {
            carConstant = 0.2f;
            damper = 130;
            spring = 7500;
            if (carType > 2)
            {
                carConstant = 0.19f;
                damper = 220;
                spring = 12000;
            }
        }
        else if (suspennsionType == 3)
        {
            carConstant = 0.18f;
            damper = 200;
            spring = 9000;
            if (carType > 2)
            {
                carConstant = 0.16f;
                damper = 240;
                spring = 14000;
            }
        }
        else
        {
            // An unknown suspension type leaves every wheel as it is.
            return;
        }

        // All four wheels get the same travel and spring settings.
        UnityEngine.WheelCollider[] wheels = new UnityEngine.WheelCollider[] { this.wheelColliderLeft, this.wheelColliderLeftRear, this.wheelColliderRight, this.wheelColliderRightRear };
        foreach (UnityEngine.WheelCollider wheel in wheels)
        {
            wheel.suspensionDistance = carConstant;
            // JointSpring is also a struct, so the changes only take effect when it is assigned
            // back to suspensionSpring.
            UnityEngine.JointSpring wheelSpring = wheel.suspensionSpring;
            wheelSpring.damper = damper;
            wheelSpring.spring = spring;
            wheelSpring.targetPosition = 0;
            wheel.suspensionSpring = wheelSpring;
        }
    }

    public virtual void setCenterOfMass()
    {
        int carType;
        if (this.car.name.CompareTo("inRaceCar" + this.humanPlayerName) == 0)
            carType = UnityEngine.PlayerPrefs.GetInt("PlayerSetHood");
        else
            carType = UnityEngine.PlayerPrefs.GetInt("OpoCar" + this.car.name);
        // Moves the center of mass down the local y axis by an amount set for each car type. A
        // type outside 0 to 5 leaves it unchanged.
        if (carType == 0)
            this.car.rigidbody.centerOfMass = new UnityEngine.Vector3(0, -0.65f, 0);
        if (carType == 1)
            this.car.rigidbody.centerOfMass = new UnityEngine.Vector3(0, -0.9f, 0);
        if (carType == 2)
            this.car.rigidbody.centerOfMass = new UnityEngine.Vector3(0, -0.95f, 0);
        if (carType == 3)
            this.car.rigidbody.centerOfMass = new UnityEngine.Vector3(0, -0.8f, 0);
        if (carType == 4)
            this.car.rigidbody.centerOfMass = new UnityEngine.Vector3(0, -0.85f, 0);
        if (carType == 5)
            this.car.rigidbody.centerOfMass = new UnityEngine.Vector3(0, -0.98f, 0);
    }

    public virtual void setWeight()
    {
        int carType;
        int weightType;
        if (this.car.name.CompareTo("inRaceCar" + this.humanPlayerName) == 0)
        {
            carType = UnityEngine.PlayerPrefs.GetInt("PlayerSetHood");
            weightType = UnityEngine.PlayerPrefs.GetInt("PlayerSetWeight");
        }
        else
        {
            carType = UnityEngine.PlayerPrefs.GetInt("OpoCar" + this.car.name);
            weightType = UnityEngine.PlayerPrefs.GetInt("OpoWeight" + this.car.name);
        }

        // Each car type has a base mass for weight type 0, and weight types 1 to 3 cut it by 12,
        // 18 and 22 percent; 2000 becomes 1760, 1640 and 1560. Car types 1 and 3 share the same
        // masses, as do types 2 and 4, and unknown types keep the current mass.
        if (carType == 0)
        {
            if (weightType == 0)
                this.car.rigidbody.mass = 2000;
            if (weightType == 1)
                this.car.rigidbody.mass = 1760;
            if (weightType == 2)
                this.car.rigidbody.mass = 1640;
            if (weightType == 3)
                this.car.rigidbody.mass = 1560;
        }

        if (carType == 1)
        {
            if (weightType == 0)
                this.car.rigidbody.mass = 1800;
            if (weightType == 1)
                this.car.rigidbody.mass = 1584;
            if (weightType == 2)
                this.car.rigidbody.mass = 1476;
            if (weightType == 3)
                this.car.rigidbody.mass = 1404;
        }

        if (carType == 2)
        {
            if (weightType == 0)
                this.car.rigidbody.mass = 1700;
            if (weightType == 1)
                this.car.rigidbody.mass = 1496;
            if (weightType == 2)
                this.car.rigidbody.mass = 1394;
            if (weightType == 3)
                this.car.rigidbody.mass = 1326;
        }

        if (carType == 3)
        {
            if (weightType == 0)
                this.car.rigidbody.mass = 1800;
            if (weightType == 1)
                this.car.rigidbody.mass = 1584;
            if (weightType == 2)
                this.car.rigidbody.mass = 1476;
            if (weightType == 3)
                this.car.rigidbody.mass = 1404;
        }

        if (carType == 4)
        {
            if (weightType == 0)
                this.car.rigidbody.mass = 1700;
            if (weightType == 1)
                this.car.rigidbody.mass = 1496;
            if (weightType == 2)
                this.car.rigidbody.mass = 1394;
            if (weightType == 3)
                this.car.rigidbody.mass = 1326;
        }

        if (carType == 5)
        {
            if (weightType == 0)
                this.car.rigidbody.mass = 1600;
            if (weightType == 1)
                this.car.rigidbody.mass = 1408;
            if (weightType == 2)
                this.car.rigidbody.mass = 1312;
            if (weightType == 3)
                this.car.rigidbody.mass = 1248;
        }
    }

    public virtual void setWheel()
    {
    }

    public virtual void Main()
    {
    }
}
