/*
 * Checks SetAllCars by pressing its inspector buttons through Program.Press, as the editor would,
 * and by reading the help messages that its help methods return. MakeCars refreshes a template car
 * whose wheels are in scrambled order, finds the CarResources asset, assigns the template to it
 * and creates the cars, so later presses start from five copies. Resources.Load caches the asset,
 * so a templateCar set in one test stays on the same object for the rest of the run.
 */
using AdvancedInspector;
using EVP;
using UnityEngine;
using Xunit;

public class SetAllCarsTests
{
    static SetAllCars MakeCars(SetAllCars.CarType carType)
    {
        GameObject template = Program.MakeCar("Template", Program.MakeModel("Wheel_FR", "Wheel_BL", "Wheel_FL", "Wheel_BR"));
        template.GetComponent<RiggCar>().Refresh();
        SetAllCars setAllCars = new GameObject("Cars").AddComponent<SetAllCars>();
        setAllCars.carType = carType;
        Program.Press(setAllCars, "FindScriptableObject");
        // Setting templateCar after FindScriptableObject still reaches the found asset, because
        // every Resources.Load of CarResources returns the one cached object.
        Resources.Load<LoadCarResourcesAsset>("CarResources").templateCar = template;
        Program.Press(setAllCars, "CreateCars");
        return setAllCars;
    }

    static string Help(SetAllCars setAllCars, string method)
    {
        return ((HelpItem)Program.Press(setAllCars, method)).message;
    }

    [Fact]
    public void FindScriptableObject_LoadsShippedAsset()
    {
        SetAllCars setAllCars = new GameObject("Cars").AddComponent<SetAllCars>();
        // Before FindScriptableObject, the help asks for it; afterwards the help switches to the
        // adjust message.
        Assert.Equal("Please Press Find Scriptable Object!", Help(setAllCars, "GetScriptableObjectHelp"));

        Program.Press(setAllCars, "FindScriptableObject");

        LoadCarResourcesAsset asset = Resources.Load<LoadCarResourcesAsset>("CarResources");
        Assert.Equal(5, asset.numberOfCars);
        Assert.Equal(50000f, asset.truckValues.maxDriveForce);
        Assert.Equal("Adjust settings for cars", Help(setAllCars, "GetScriptableObjectHelp"));
    }

    [Fact]
    public void CreateCars_PutsTemplateAndCopiesUnderObject()
    {
        SetAllCars setAllCars = MakeCars(SetAllCars.CarType.Speed);

        // The shipped asset has numberOfCars 5, so children Car_0 to Car_4 are expected in
        // creation order. Each one matches the carRigging entry at the same index.
        Assert.Equal(5, setAllCars.transform.childCount);
        Assert.Equal(5, setAllCars.carRigging.Count);
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal("Car_" + i, setAllCars.transform.GetChild(i).name);
            Assert.Same(setAllCars.transform.GetChild(i), setAllCars.carRigging[i].transform);
        }
    }

    /// <summary>
    /// The values are for the third car, at index 2. Speed is expected to rise from 25 on car 0 to
    /// 33 on car 2, and Truck from 25 to 47. Bus expects 60 on both cars and leaves the help at
    /// Please Set Cars!.
    /// </summary>
    [Theory]
    [InlineData(SetAllCars.CarType.Speed, 33f, 31f, 1.8f)]
    [InlineData(SetAllCars.CarType.Truck, 47f, 35f, 1.8f)]
    [InlineData(SetAllCars.CarType.Bus, 60f, 40f, 1f)]
    public void RiggAllCarsAndSetCars_RigEachCarAndSpreadStats(SetAllCars.CarType carType, float maxSpeed, float steerAngle, float grip)
    {
        SetAllCars setAllCars = MakeCars(carType);
        Program.Press(setAllCars, "RiggAllCars");
        Assert.Equal("Please Set Cars!", Help(setAllCars, "SetCarsHelp"));

        Program.Press(setAllCars, "SetCars");

        foreach (RiggCar riggCar in setAllCars.carRigging)
        {
            VehicleController vc = riggCar.GetComponent<VehicleController>();
            // The template's wheels were made as FR, BL, FL, BR, so this checks that each copy
            // ends up ordered as FL, FR, BL, BR. Checking parent.parent shows that the wheels,
            // colliders and centre of mass belong to that car's own model, not to the template's.
            Assert.Equal(new[] { "Wheel_FL", "Wheel_FR", "Wheel_BL", "Wheel_BR" }, System.Array.ConvertAll(vc.wheels, w => w.wheelTransform.name));
            Assert.All(vc.wheels, w => Assert.Same(riggCar.transform, w.wheelTransform.parent.parent));
            Assert.All(vc.wheels, w => Assert.Same(riggCar.transform, w.wheelCollider.transform.parent.parent));
            Assert.Same(riggCar.transform, vc.centerOfMass.parent.parent);
        }
        VehicleController first = setAllCars.carRigging[0].GetComponent<VehicleController>();
        VehicleController third = setAllCars.carRigging[2].GetComponent<VehicleController>();
        Assert.Equal(carType == SetAllCars.CarType.Bus ? 60f : 25f, first.maxSpeedForward);
        Assert.Equal(maxSpeed, third.maxSpeedForward);
        Assert.Equal(steerAngle, third.maxSteerAngle);
        // The grip is compared to 4 decimal places because the float need not match 1.8 exactly.
        Assert.Equal(grip, third.defaultGroundGrip, 4);
        Assert.Equal(carType == SetAllCars.CarType.Bus ? "Please Set Cars!" : "Adjust settings for cars", Help(setAllCars, "SetCarsHelp"));
    }

    [Fact]
    public void DeleteAllCars_EmptiesObjectAndCreateCarsMakesThemAgain()
    {
        SetAllCars setAllCars = MakeCars(SetAllCars.CarType.Speed);
        // The reference is kept so that the Object == operator can show the destroy: the destroyed
        // flag makes car == null true even though the variable still holds the object.
        GameObject car = setAllCars.transform.GetChild(3).gameObject;

        setAllCars.DeleteAllCars();

        Assert.True(car == null);
        Assert.Equal(0, setAllCars.transform.childCount);
        Assert.Empty(setAllCars.carRigging);
        // Pressing CreateCars after the delete is expected to give five cars again, not ten.
        Program.Press(setAllCars, "CreateCars");
        Assert.Equal(5, setAllCars.transform.childCount);
        Assert.Equal(5, setAllCars.carRigging.Count);
    }

    [Fact]
    public void SetCars_WithoutAsset_LogsError()
    {
        // No asset was ever found for this instance, so SetCars is expected to log the null asset
        // rather than throw. The help also stays at Please Set Cars!.
        SetAllCars setAllCars = new GameObject("Cars").AddComponent<SetAllCars>();

        Assert.Contains("CarResources is null", RiggCarTests.Log(() => Program.Press(setAllCars, "SetCars")));
        Assert.Equal("Please Set Cars!", Help(setAllCars, "SetCarsHelp"));
    }
}
