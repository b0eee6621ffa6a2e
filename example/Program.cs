using AdvancedInspector;
using EVP;
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the editor's part: builds a blank placeholder car, presses the inspector buttons in order and prints what came out
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        GameObject template = MakeCar("Template", MakeModel("Wheel_BL", "Wheel_BR", "Wheel_FR", "Wheel_FL"));
        Press(template.GetComponent<RiggCar>(), "Refresh");
        Press(template.GetComponent<RiggCar>(), "SetVehicleController");
        Resources.Load<LoadCarResourcesAsset>("CarResources").templateCar = template;

        SetAllCars setAllCars = new GameObject("Cars").AddComponent<SetAllCars>();
        setAllCars.carType = args.Length > 0 ? Enum.Parse<SetAllCars.CarType>(args[0]) : SetAllCars.CarType.Speed;
        PrintHelp(setAllCars);
        foreach (string button in new[] { "FindScriptableObject", "CreateCars", "RiggAllCars", "SetCars" })
        {
            Console.WriteLine("Pressed " + button);
            Press(setAllCars, button);
        }
        PrintHelp(setAllCars);
        for (int i = 0; i < setAllCars.transform.childCount; i++)
        {
            VehicleController vc = setAllCars.transform.GetChild(i).GetComponent<VehicleController>();
            Console.WriteLine("{0}: maxSpeedForward {1}, maxSteerAngle {2}, maxDriveForce {3}, tireFriction {4}, defaultGroundGrip {5}, centre of mass {6} of {7}",
                vc.name, vc.maxSpeedForward, vc.maxSteerAngle, vc.maxDriveForce, vc.tireFriction, vc.defaultGroundGrip,
                vc.centerOfMass.name, vc.centerOfMass.parent.parent.name);
            foreach (Wheel wheel in vc.wheels)
            {
                Console.WriteLine("    {0} on {1}{2}", wheel.wheelTransform.name, wheel.wheelCollider.name, wheel.drive ? ", drive" : "");
            }
        }
        Press(setAllCars, "DeleteAllCars");
        Console.WriteLine("Cars left after Delete All Cars: " + setAllCars.transform.childCount);
    }

    /// <summary>
    /// A blank placeholder car model: wheel meshes in the given order, wheel colliders, centre of mass and collider mesh
    /// </summary>
    public static GameObject MakeModel(params string[] wheelNames)
    {
        GameObject model = new GameObject("Model");
        foreach (string wheelName in wheelNames)
        {
            Child(model, wheelName).AddComponent<MeshFilter>();
        }
        foreach (string colliderName in new[] { "Collider_LRR", "Collider_LFR", "Collider_LRL", "Collider_LFL" })
        {
            Child(model, "Wheel" + colliderName).AddComponent<WheelCollider>();
        }
        Child(model, "CoM");
        GameObject collider = Child(model, "Collider");
        collider.AddComponent<MeshFilter>();
        collider.AddComponent<MeshRenderer>();
        return model;
    }

    /// <summary>
    /// A car with VehicleController and RiggCar, the model in RiggCar's carFBX field as the inspector puts it
    /// </summary>
    public static GameObject MakeCar(string name, GameObject model)
    {
        GameObject car = new GameObject(name);
        car.AddComponent<VehicleController>();
        Set(car.AddComponent<RiggCar>(), "carFBX", model);
        return car;
    }

    /// <summary>
    /// Presses an inspector button, or asks for a help line, by its method's name
    /// </summary>
    public static object Press(object target, string method)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, null);
    }

    /// <summary>
    /// Sets an inspector field by its name
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static void PrintHelp(SetAllCars setAllCars)
    {
        Console.WriteLine("Help: " + ((HelpItem)Press(setAllCars, "GetScriptableObjectHelp")).message + " / " + ((HelpItem)Press(setAllCars, "SetCarsHelp")).message);
    }
}
