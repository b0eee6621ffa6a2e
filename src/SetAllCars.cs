using AdvancedInspector;
using System.Collections.Generic;
using System;
using UnityEngine;
using EVP;

[AdvancedInspector(false, false)]
public class SetAllCars : MonoBehaviour
{ 
    /// <summary>
    /// Instantiated at runtime 
    /// </summary>
    GameObject templateCar;

    /// <summary>
    /// Tracks if the Cars have been set
    /// </summary>
    bool areCarsSet = false;

    [Inspect]
    [Help("SetCarsHelp")]    
    [Spacing(Before = 5)]
    [Tab(TabsEnum.SetCars)]
    [Enum(EnumDisplay.Button)]
    public CarType carType = CarType.Speed;

    /// <summary>
    /// Holds the car type
    /// </summary>
    public enum CarType
    { 
        Truck = 1, 
        Speed = 2,
        Bus = 3
    }

    public enum TabsEnum
    {
        GetResources,
        InstantiateCars,
        SetCars,
    }

    //Locates scriptable object for the car stats
    [Inspect]
    [Help("GetScriptableObjectHelp")]    
    [Spacing(Before = 5)]
    [Tab(TabsEnum.GetResources)]
    internal LoadCarResourcesAsset CarResources { get; set; }
    [Spacing(Before = 5)]
    [Tab(TabsEnum.GetResources)]
    [Inspect]
    // Finds all the car stats like Max Speed, Max Steer Angle, etc..
    public void FindScriptableObject()
    {
        this.CarResources = Resources.Load<LoadCarResourcesAsset>("CarResources");
    }

    //Tells the user whether the scriptable object has been found
    HelpItem GetScriptableObjectHelp()
    {
        if (CarResources == null)
        {
            return new HelpItem(HelpType.Info, "Please Press Find Scriptable Object!");
        }
        return new HelpItem(HelpType.Info, "Adjust settings for cars");
    }

    /// <summary>
    /// Creates a list for the Cars
    /// </summary>
    [Collection(Display = CollectionDisplay.DropDown)][Tab(TabsEnum.InstantiateCars)]
    [Spacing(Before = 5)]
    [Inspect]
    List<VehicleController> vehicleControllerList = new List<VehicleController>();
    List<GameObject> vehicleList = new List<GameObject>();
    /// <summary>
    /// Instantiates the car template and the cars
    /// </summary>
    [Inspect(), Spacing(Before = 5), Tab(TabsEnum.InstantiateCars)]
    void CreateCars()
    {
        InstantiateTemplateCar (() => 
        {
            InstantiateCars(()=>
            {
                FindCars();
            });
        });
    }

    void InstantiateTemplateCar(Action onComplete = null)
    {
        if (templateCar == null)
        {
            GameObject car = GameObject.Instantiate(CarResources.templateCar);
            car.transform.parent = this.gameObject.transform;
            car.transform.name = CarResources.carName + "_" + 0;
            this.templateCar = car;

        }
        if (onComplete != null)
        {
            onComplete();
        }
    }
    void InstantiateCars(Action onComplete = null)
    {
        if(vehicleList.Count == 0)
        {
            //instantiates the cars
            for (int i = 0; i < CarResources.numberOfCars - 1; i++)
            {
                GameObject car = GameObject.Instantiate(templateCar);
                car.transform.SetParent(this.templateCar.transform.parent);
                car.transform.name = CarResources.carName + "_" + (i + 1);
                
            }
        }
        if(onComplete != null)
        {
            onComplete();
        }
        

    }

    /// <summary>
    /// Finds all cars in the heirachy
    /// </summary>
    [Spacing(Before = 5)][Inspect,Tab(TabsEnum.InstantiateCars)]
   void  FindCars()
    {
        vehicleList.Clear();
        vehicleControllerList.Clear();
        carRigging.Clear();
        FindCarsRecursively(this, this.gameObject);
    }
    void FindCarsRecursively(SetAllCars setCars, GameObject obj, Action onEnd = null)
    {
        if (obj)
        {
            if (obj.GetComponent<VehicleController>())
            {
                vehicleList.Add(obj);
                vehicleControllerList.Add(obj.GetComponent<VehicleController>());
            }
            if (obj.GetComponent<RiggCar>())
            {
                carRigging.Add(obj.GetComponent<RiggCar>());
            }
        }
        for (int i = 0; i < obj.transform.childCount; ++i)
        {
            Transform child = obj.transform.GetChild(i);
            if (child.gameObject != null)
            {
                FindCarsRecursively(setCars, child.gameObject);
            }
        }

    }
    /// <summary>
    /// Deletes all of the templates
    /// </summary>
   [Inspect, Spacing(Before = 5),Tab(TabsEnum.InstantiateCars)]
    public void DeleteAllCars()
    {
         //deletes a sinle car template and all the instantiated cars
         DeleteCars(this.gameObject);
        this.vehicleList.Clear();
        this.vehicleControllerList.Clear();
        this.carRigging.Clear();

    }

    void DeleteCars(GameObject obj)
    {
        foreach (GameObject item in vehicleList)
        {
            GameObject.DestroyImmediate(item);
        }
 
    }

    





    //Allows the user to set a list of wheel setup for each car
    [Collection(Display = CollectionDisplay.DropDown)] [Tab(TabsEnum.SetCars)]
    [Inspect]
    public List<RiggCar> carRigging = new List<RiggCar>();





    #region Set vehicle stats
    /// <summary>
    /// This method takes care of all the setting up the stats of each car, this includes top speed, steer angle, 
    /// drive force, speed in reverse, tire friction, and grip
    /// </summary>
    [Inspect, Spacing(Before = 5, After = 5), Tab(TabsEnum.SetCars)]
    void SetCars()
    {
        areCarsSet = AdjustCarStats();
    }

    [Inspect, Spacing(Before = 5, After = 5), Tab(TabsEnum.SetCars)]
    void RiggAllCars()
    {
        foreach (RiggCar rc in carRigging)
        {
            rc.Refresh();
            rc.SetVehicleController();

        }
    }
    //Sets directions for the user
    HelpItem SetCarsHelp()
    {
        if(areCarsSet == false)
        {
            return new HelpItem(HelpType.Info, "Please Set Cars!");
        }
        return new HelpItem(HelpType.Info, "Adjust settings for cars");
    }

    /// <summary>
    /// Start in change the car stats based on thee object in the list
    /// </summary>
    /// <returns> false when there is no asset or no stats for the car type </returns>
    bool AdjustCarStats()
    {
        if (CarResources == null)
        {
            Debug.LogError("CarResources is null");
            return false;
        }

        for (int i = 0; i < vehicleList.Count; i++)
        {
            VehicleController vc = vehicleList[i].GetComponent<VehicleController>();
            float value = (float)i / vehicleList.Count;
            float amt = 0f;

            switch (carType)
            {

                case CarType.Speed:

                    amt = Mathf.LerpUnclamped(CarResources.speedValues.minSpeed, CarResources.speedValues.maxSpeed, value);
                    vc.maxSpeedForward = amt;

                    amt = Mathf.LerpUnclamped(CarResources.speedValues.minSteerAngle, CarResources.speedValues.maxSteerAngle, value);
                    vc.maxSteerAngle = amt;

                    amt = Mathf.LerpUnclamped(CarResources.speedValues.minDriveForce, CarResources.speedValues.maxDriveForce, value);
                    vc.maxDriveForce = amt;

                    vc.maxBrakeForce = amt;

                    amt = Mathf.LerpUnclamped(CarResources.speedValues.minSpeedReverse, CarResources.speedValues.maxSpeedReverse, value);
                    vc.maxSpeedReverse = amt;

                    amt = Mathf.LerpUnclamped(CarResources.speedValues.minTireFriction, CarResources.speedValues.maxTireFriction, value);
                    vc.tireFriction = amt;

                    amt = Mathf.LerpUnclamped(CarResources.speedValues.minGrip, CarResources.speedValues.maxGrip, value);
                    vc.defaultGroundGrip = amt;

                    break;
                case CarType.Truck:
                    amt = Mathf.LerpUnclamped(CarResources.truckValues.minSpeed, CarResources.truckValues.maxSpeed, value);
                    vc.maxSpeedForward = amt;

                    amt = Mathf.LerpUnclamped(CarResources.truckValues.minSteerAngle, CarResources.truckValues.maxSteerAngle, value);
                    vc.maxSteerAngle = amt;

                    amt = Mathf.LerpUnclamped(CarResources.truckValues.minDriveForce, CarResources.truckValues.maxDriveForce, value);
                    vc.maxDriveForce = amt;

                    vc.maxBrakeForce = amt;

                    amt = Mathf.LerpUnclamped(CarResources.truckValues.minSpeedReverse, CarResources.truckValues.maxSpeedReverse, value);
                    vc.maxSpeedReverse = amt;

                    amt = Mathf.LerpUnclamped(CarResources.truckValues.minTireFriction, CarResources.truckValues.maxTireFriction, value);
                    vc.tireFriction = amt;

                    amt = Mathf.LerpUnclamped(CarResources.truckValues.minGrip, CarResources.truckValues.maxGrip, value);
                    vc.defaultGroundGrip = amt;
                    break;
                default:
                    Debug.LogError("No car stats for " + carType);
                    return false;
            }


        }
        return true;
    }



    #endregion
}
