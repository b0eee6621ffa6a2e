using AdvancedInspector;
using EVP;
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// This class searches for the corresponding wheel colliders and wheel meshes to costume the vehicleController from Easy Vehicle Physics
/// </summary>
[AdvancedInspector(false, false)]
public class RiggCar : MonoBehaviour
{
    /// <summary>
    /// This holds the car FBX file from the store folder
    /// </summary>
    [Inspect, Spacing(Before = 5)]
    GameObject carFBX;

    /// <summary>
    ///holds the carTypes
    /// </summary>
    public enum CarType
    {
        Truck,
        Speed,
    }

    /// <summary>
    /// The type of traction for the wheels.
    /// </summary>
    enum TractionType
    {
        FrontTraction,
        RearTraction,
        FullTraction
    }

    /// <summary>
    /// Indicates if the FBX file has been already instantiated.
    /// </summary>
    bool hasFBX = false;

    /// <summary>
    /// The type of traction to apply to the car wheels.
    /// </summary>
    [Inspect,
        Enum(EnumDisplay.Button),
        Spacing(Before = 5)]
    TractionType tractionType = TractionType.FullTraction;

    /// <summary>
    /// Holds the car type
    /// </summary>
    public CarType carType = CarType.Speed;

    /// <summary>
    /// The GameObject representing the center of mass for the vehicle.
    /// </summary>
    public GameObject com;
    
    /// <summary>
    /// The MeshCollider component used for collision detection.
    /// </summary>
    public MeshCollider meshCollider;

    /// <summary>
    /// A list of WheelCollider components, representing the physical wheel colliders for the vehicle.
    /// </summary>
    public List<WheelCollider> collidersList = new List<WheelCollider>();

    /// <summary>
    /// A list of GameObjects representing the wheel meshes for the vehicle.
    /// </summary>
    public List<GameObject> wheelsList = new List<GameObject>();

    /// <summary>
    /// Resets all values in the inspector
    /// </summary>
    [Inspect, Spacing(Before = 5)]
    public void Refresh()
    {
        index = 0;
        com = null;
        meshCollider = null;
        vehicleController = GetComponent<VehicleController>();
        //adds in the FBX
        InstantiatePrefab();
        //finds all objects in the hirechary
        FindObjects();
        //Sweets the wheels into the correct position in the list
        SortLists();
        Debug.Log("Refresh Done");
    }


    /// <summary>
    /// Instantiates the FBX file, and makes it a child of the car
    /// </summary>
    private void InstantiatePrefab()
    {
        if (carFBX != null && hasFBX == false)
        {
            GameObject fbx = GameObject.Instantiate(carFBX); 
            fbx.transform.parent = this.gameObject.transform;
            hasFBX = true;
        }

    }

    /// <summary>
    /// Sets all values for the VehicleController
    /// </summary>
    [Inspect, Spacing(Before = 5)]
    public void SetVehicleController()
    {
        //sets the wheel colliders and wheel meshes
        SetWheels();
        //sets the center of mass
        SetCOM();
        //sets the mesh collider
        SetMeshCollider();
        //Adjusts the default stats for whether its a Truck or Speed type
        SetCarType();
        Debug.Log("SetVehicleController Done");
    }
    
    /// <summary>
    /// Searches for the car components and assigns them to the corresponding lists
    /// </summary>
    public void SortLists()
    {
        ListSort();
    }

    /// <summary>
    /// Sorts the list of wheel meshes and wheel colliders to be in the correct position
    /// </summary>
    void ListSort()
    {
        for (int i = 0; i < wheelsList.Count; i++)
        {
            SortWheelList("fr", 1, i);
            SortWheelList("bl", 2, i);
            SortWheelList("br", 3, i);
            SortWheelList("fl", 0, i);
        }
    }

    /// <summary>
    /// Compares the string and Swaps the GameObject at the specified position in the wheels list
    /// </summary>
    /// <param name="ending"> string to compare with the name of the game object</param>
    /// <param name="position"> Position to put the game object </param>
    /// <param name="iterator"> The position of the GameObject with the compared name</param>
    void SortWheelList(string ending, int position, int iterator)
    {
        //a model with fewer wheels has no such position
        if (position >= wheelsList.Count)
        {
            return;
        }
        if (wheelsList[iterator].name.EndsWith(ending, true, null))
        {
            GameObject tempGo = wheelsList[position];
            wheelsList[position] = wheelsList[iterator];
            wheelsList[iterator] = tempGo;
        }
    }

    /// <summary>
    /// Calls the recursion method on this thread
    /// </summary>
    void FindObjects()
    {
        collidersList.Clear();
        wheelsList.Clear();
        RecursionFind(this, this.gameObject);
        //creates the wheels dependent on the colliders
        CreateWheels();
        
    }
    /// <summary>
    /// Recursion used to find all of the car components
    /// </summary>
    /// <param name="findComponent"> Car Comp Script</param>
    /// <param name="obj"> object to check </param>
    void RecursionFind(RiggCar findComponent, GameObject obj)
    {
        if (obj)
        {
            //checks for the wheel colliders
            if (obj.GetComponent<WheelCollider>())
            {

                string Name = obj.name.ToLower();

                WheelCollider collider = obj.GetComponent<WheelCollider>();

                if (Name.Contains("lfl"))
                {
                    Utils.AddAt(collidersList, 0, collider);
                }
                else if (Name.Contains("lfr"))
                {
                    Utils.AddAt(collidersList, 1, collider);
                }
                else if (Name.Contains("lrl"))
                {
                    Utils.AddAt(collidersList, 2, collider);
                }
                else if (Name.Contains("lrr"))
                {
                    Utils.AddAt(collidersList, 3, collider);
                }
            }

            //checks for the wheel meshe
            if (obj.GetComponent<MeshFilter>() != null && obj.name.StartsWith("wheel", true, null))
            {
                wheelsList.Add(obj);
            }

            //checks for the center of mass
            if (obj.name.StartsWith("com", true, null))
            {
                com = obj;
            }

            //checks for the collider mesh
            if (obj.name.StartsWith("collider", true, null))
            {
                //disables the mesh render, if there is one
                if (obj.GetComponent<MeshRenderer>())
                {
                    obj.GetComponent<MeshRenderer>().enabled = false;
                }
                //if the MeshCollider does not exist in the mesh then it creates one
                if (!obj.GetComponent<MeshCollider>())
                {
                    obj.AddComponent<MeshCollider>();

                }
                meshCollider = obj.GetComponent<MeshCollider>();
            }

            //makes a child object the new parent, and recursively goes through that object to check
            for (int i = 0; i < obj.transform.childCount; ++i)
            {
                Transform child = obj.transform.GetChild(i);
                if (child.gameObject != null)
                {
                    RecursionFind(findComponent, child.gameObject);
                }
            }
        }
    }

    void ResetWheelsTransformRotation(){
        foreach (GameObject item in wheelsList)
        {
            item.transform.rotation = Quaternion.EulerAngles(0,0,0);
        }
    }

    /// <summary>
    /// Checks to see if the Wheel list and the wheel collider list have the same Count, if not it creates new Wheels
    /// </summary>
    void CreateWheels()
    {
        
        if (vehicleController.wheels.Length != collidersList.Count)
        {
            vehicleController.wheels = new Wheel[collidersList.Count];
        }   
        ResetWheelsTransformRotation();
    }

    /// <summary>
    /// Passes the equivalent values to the vehicleController
    /// </summary>
    void SetWheels()
    {
        try
        {
            for (int i = 0; i < collidersList.Count; i++)
            {
                vehicleController.wheels[i].wheelTransform = wheelsList[i].transform;
                vehicleController.wheels[i].wheelCollider = collidersList[i];
            }
        }
        catch
        {
            Debug.Log("Press Get Car Components before Rigging!");
        }

        vehicleController = GetComponent<VehicleController>();
        // calls on the vehicleController to set it's wheels
        vehicleController.AdjustWheelColliders();

        SetTraction();
    }



    /// <summary>
    /// Sets the traction of the wheels based on the selected traction type.
    /// </summary>
    private void SetTraction()
    {
        switch (tractionType)
        {
            case TractionType.FrontTraction:
                SetWheelProperties(0, steer: true, drive: true, brake: true);
                SetWheelProperties(1, steer: true, drive: true, brake: true);
                SetWheelProperties(2, drive: false, brake: true, handbrake: true);
                SetWheelProperties(3, drive: false, brake: true, handbrake: true);
                break;

            case TractionType.RearTraction:
                SetWheelProperties(0, steer: true, drive: false, brake: true);
                SetWheelProperties(1, steer: true, drive: false, brake: true);
                SetWheelProperties(2, drive: true, brake: true, handbrake: true);
                SetWheelProperties(3, drive: true, brake: true, handbrake: true);
                break;

            case TractionType.FullTraction:
                SetWheelProperties(0, steer: true, drive: true, brake: true);
                SetWheelProperties(1, steer: true, drive: true, brake: true);
                SetWheelProperties(2, drive: true, brake: true, handbrake: true);
                SetWheelProperties(3, drive: true, brake: true, handbrake: true);
                break;
        }
    }

    /// <summary>
    /// Sets the properties of a specific wheel.
    /// </summary>
    /// <param name="wheelIndex">The index of the wheel.</param>
    /// <param name="steer">Whether the wheel should be able to steer.</param>
    /// <param name="drive">Whether the wheel should be able to drive.</param>
    /// <param name="brake">Whether the wheel should be able to brake.</param>
    /// <param name="handbrake">Whether the wheel should be able to handbrake.</param>
    private void SetWheelProperties(int wheelIndex, bool steer = false, bool drive = false, bool brake = false, bool handbrake = false)
    {
        try
        {
            vehicleController.wheels[wheelIndex].steer = steer;
            vehicleController.wheels[wheelIndex].drive = drive;
            vehicleController.wheels[wheelIndex].brake = brake;
            vehicleController.wheels[wheelIndex].handbrake = handbrake;
            AdjustWheelColliderProperties(wheelIndex);
        }
        catch
        {
            Debug.Log("Get Car Components First!");
        }
    }

    /// <summary>
    /// Adjusts the wheel collider properties.
    /// </summary>
    private void AdjustWheelColliderProperties(int wheelIndex)
    {
        switch (wheelIndex)
        {
            case 0:
            case 1:
                switch (carType)
                {
                    case CarType.Truck:
                        vehicleController.wheels[wheelIndex].wheelCollider.mass = 20;
                        vehicleController.wheels[wheelIndex].wheelCollider.suspensionDistance = 0.3f;
                        break;
                    case CarType.Speed:
                        vehicleController.wheels[wheelIndex].wheelCollider.mass = 20;
                        vehicleController.wheels[wheelIndex].wheelCollider.suspensionDistance = 0.2f;
                        break;

                }
                break;
            case 2:
            case 3:
                switch (carType)
                {
                    case CarType.Truck:
                        vehicleController.wheels[wheelIndex].wheelCollider.mass = 20;
                        vehicleController.wheels[wheelIndex].wheelCollider.suspensionDistance = 0.3f;
                        break;
                    case CarType.Speed:
                        vehicleController.wheels[wheelIndex].wheelCollider.mass = 20;
                        vehicleController.wheels[wheelIndex].wheelCollider.suspensionDistance = 0.2f;
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Sets the center of mass for the car
    /// </summary>
    void SetCOM()
    {
        try
        {
            vehicleController.centerOfMass = com.transform;
        }
        catch
        {
            Debug.Log("Center of Mass not found: CoM");
        }
    }

    /// <summary>
    /// Sets the mesh collider collision detection
    /// </summary>
    void SetMeshCollider()
    {
        try
        {
            meshCollider.convex = true;
        }
        catch
        {
            Debug.Log("Mesh Collider not found!");
        }
    }

    /// <summary>
    /// Sets up the car stats based on what type of car it is
    /// </summary>
    void SetCarType()
    {
        switch (carType)
        {
            case CarType.Truck:
                vehicleController.tireFriction = 1f;
                vehicleController.antiRoll = 0.3f;
                vehicleController.maxSteerAngle = 35f;
                vehicleController.aeroDrag = 2f;
                vehicleController.aeroDownforce = 0.1f;
                vehicleController.aeroAppPointOffset = -1f;
                vehicleController.maxSpeedForward = 40f;
                vehicleController.maxSpeedReverse = 20f;
                vehicleController.maxDriveForce = 1000f;
                vehicleController.maxDriveSlip = 4;
                vehicleController.driveForceToMaxSlip = 500;
                vehicleController.forceCurveShape = 0.8f;
                vehicleController.maxBrakeForce = 3000f;
                vehicleController.brakeForceToMaxSlip = 1000;
                vehicleController.brakeMode = VehicleController.BrakeMode.Ratio;
                vehicleController.maxBrakeRatio = 1f;
                vehicleController.handbrakeMode = VehicleController.BrakeMode.Slip;
                vehicleController.maxHandbrakeSlip = 4;
                vehicleController.tcEnabled = true;
                vehicleController.tcRatio = 0.8f;
                vehicleController.absEnabled = true;
                vehicleController.absRatio = 1f;
                vehicleController.espEnabled = true;
                vehicleController.espRatio = 0.8f;
                vehicleController.spinUpdateRate = VehicleController.UpdateRate.OnFixedUpdate;
                vehicleController.wheelPositionMode = VehicleController.PositionMode.Fast;
                vehicleController.sleepVelocity = 0.1f;
                vehicleController.steeringOverdrive = 0.0f;
                vehicleController.defaultGroundGrip = 1f;
                vehicleController.defaultGroundDrag = 0f;
                break;
            case CarType.Speed:
                vehicleController.tireFriction = 1.4f;
                vehicleController.antiRoll = 0.1f;
                vehicleController.maxSteerAngle = 40f;
                vehicleController.aeroDrag = 1f;
                vehicleController.aeroDownforce = 1.5f;
                vehicleController.aeroAppPointOffset = -0.7f;
                vehicleController.maxSpeedForward = 60f;
                vehicleController.maxSpeedReverse = 20f;
                vehicleController.maxDriveForce = 8000f;
                vehicleController.maxDriveSlip = 9f;
                vehicleController.driveForceToMaxSlip = 1000f;
                vehicleController.forceCurveShape = 0.4f;
                vehicleController.maxBrakeForce = 6000f;
                vehicleController.brakeForceToMaxSlip = 1000f;
                vehicleController.brakeMode = VehicleController.BrakeMode.Slip;
                vehicleController.maxBrakeRatio = 2f;
                vehicleController.handbrakeMode = VehicleController.BrakeMode.Slip;
                vehicleController.maxHandbrakeSlip = 2f;
                vehicleController.tcEnabled = true;
                vehicleController.tcRatio = 0.9f;
                vehicleController.absEnabled = true;
                vehicleController.absRatio = 0.9f;
                vehicleController.espEnabled = true;
                vehicleController.espRatio = 0.6f;
                vehicleController.spinUpdateRate = VehicleController.UpdateRate.OnFixedUpdate;
                vehicleController.wheelPositionMode = VehicleController.PositionMode.Fast;
                vehicleController.sleepVelocity = 0.1f;
                vehicleController.steeringOverdrive = 0.15f;
                vehicleController.defaultGroundGrip = 1f;
                vehicleController.defaultGroundDrag = 0f;
                break;
        }
    }

    internal int index;
    internal VehicleController vehicleController;
}
