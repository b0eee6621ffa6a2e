/*
 * Checks the RiggCar component by building placeholder cars with Program.MakeCar and MakeModel,
 * calling Refresh and SetVehicleController directly, and asserting on the car's hierarchy, its
 * sorted wheel and collider lists and the VehicleController settings. Log swaps the process-wide
 * Console.Out so that messages written through the Debug stub can be asserted on. Test
 * parallelization is switched off for the assembly because of this swap, and because the loaded
 * CarResources asset is shared static state.
 */
using EVP;
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RiggCarTests
{
    /// <summary>
    /// Runs the action and gives back what the engine logged meanwhile
    /// </summary>
    public static string Log(Action action)
    {
        // The current writer is kept so that the finally block restores it even when the action
        // throws. Without this, every later test would write into this StringWriter.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    static RiggCar MakeRiggedCar(string traction, RiggCar.CarType carType)
    {
        RiggCar riggCar = Program.MakeCar("Car", Program.MakeModel("Wheel_BL", "Wheel_BR", "Wheel_FR", "Wheel_FL")).GetComponent<RiggCar>();
        riggCar.carType = carType;
        // TractionType is a non-public nested enum, so it is found by reflection and parsed from
        // the given name. It is then stored through Program.Set into the non-public field before
        // Refresh and SetVehicleController run.
        Program.Set(riggCar, "tractionType", Enum.Parse(typeof(RiggCar).GetNestedType("TractionType", System.Reflection.BindingFlags.NonPublic), traction));
        riggCar.Refresh();
        riggCar.SetVehicleController();
        return riggCar;
    }

    [Fact]
    public void Refresh_PutsModelOnceAndFindsComponentsInOrder()
    {
        // The wheels are created as BR, BL, FL, FR and the colliders as LRR, LFR, LRL, LFL. The
        // asserts below expect Refresh to order them as FL, FR, BL, BR and LFL, LFR, LRL, LRR.
        RiggCar riggCar = Program.MakeCar("Car", Program.MakeModel("Wheel_BR", "Wheel_BL", "Wheel_FL", "Wheel_FR")).GetComponent<RiggCar>();
        riggCar.Refresh();
        // This turns Wheel_BL by one radian about x, which makes w = cos 0.5, about 0.878. After
        // the second Refresh, slot 2 is expected to hold a wheel with w of 1, and the car still
        // has a single Model(Clone) child, so repeating Refresh neither adds a model nor keeps the
        // turned wheel.
        riggCar.wheelsList[2].transform.rotation = Quaternion.EulerAngles(1, 0, 0);
        riggCar.Refresh();

        Assert.Equal(1, riggCar.transform.childCount);
        Assert.Equal("Model(Clone)", riggCar.transform.GetChild(0).name);
        Assert.Equal(new[] { "WheelCollider_LFL", "WheelCollider_LFR", "WheelCollider_LRL", "WheelCollider_LRR" }, riggCar.collidersList.Select(c => c.name));
        Assert.Equal(new[] { "Wheel_FL", "Wheel_FR", "Wheel_BL", "Wheel_BR" }, riggCar.wheelsList.Select(w => w.name));
        Assert.Equal(4, riggCar.GetComponent<VehicleController>().wheels.Length);
        Assert.Equal("CoM", riggCar.com.name);
        Assert.False(riggCar.meshCollider.GetComponent<MeshRenderer>().enabled);
        Assert.Equal("Collider", riggCar.meshCollider.name);
        Assert.Equal(1f, riggCar.wheelsList[2].transform.rotation.w);
    }

    /// <summary>
    /// Each row gives the traction name, the car type, the expected drive flags for the front and
    /// rear wheels, the suspension distance and the top speed. The Speed rows expect 0.2 and 60,
    /// and the Truck row expects 0.3, 40 and Ratio braking.
    /// </summary>
    [Theory]
    [InlineData("FrontTraction", RiggCar.CarType.Speed, true, false, 0.2f, 60f)]
    [InlineData("RearTraction", RiggCar.CarType.Truck, false, true, 0.3f, 40f)]
    [InlineData("FullTraction", RiggCar.CarType.Speed, true, true, 0.2f, 60f)]
    public void SetVehicleController_RigsWheelsByTractionAndCarType(string traction, RiggCar.CarType carType, bool frontDrive, bool rearDrive, float suspension, float maxSpeed)
    {
        RiggCar riggCar = MakeRiggedCar(traction, carType);
        VehicleController vc = riggCar.GetComponent<VehicleController>();

        for (int i = 0; i < 4; i++)
        {
            Wheel wheel = vc.wheels[i];
            // Indexes 0 and 1 are the front pair after Refresh's ordering. They are expected to
            // steer and take the front drive flag, while 2 and 3 take the rear flag and the
            // handbrake.
            bool front = i < 2;
            Assert.Same(riggCar.wheelsList[i].transform, wheel.wheelTransform);
            Assert.Same(riggCar.collidersList[i], wheel.wheelCollider);
            Assert.Equal(front, wheel.steer);
            Assert.Equal(front ? frontDrive : rearDrive, wheel.drive);
            Assert.True(wheel.brake);
            Assert.Equal(!front, wheel.handbrake);
            Assert.Equal(20f, wheel.wheelCollider.mass);
            Assert.Equal(suspension, wheel.wheelCollider.suspensionDistance);
        }
        Assert.Same(riggCar.com.transform, vc.centerOfMass);
        Assert.True(riggCar.meshCollider.convex);
        Assert.Equal(maxSpeed, vc.maxSpeedForward);
        Assert.Equal(carType == RiggCar.CarType.Truck ? VehicleController.BrakeMode.Ratio : VehicleController.BrakeMode.Slip, vc.brakeMode);
    }

    [Fact]
    public void SetVehicleController_BeforeRefresh_LogsInsteadOfThrowing()
    {
        RiggCar riggCar = MakeRiggedCar("FullTraction", RiggCar.CarType.Speed);
        // MakeModel with no names gives a model without wheel meshes, and Refresh is never called
        // on this car, so SetVehicleController meets empty lookups.
        RiggCar fresh = Program.MakeCar("Fresh", Program.MakeModel()).GetComponent<RiggCar>();
        // The clone of a rigged car is expected to log the Get Car Components message. Refresh on
        // the original therefore does not leave the clone ready to rig.
        RiggCar copy = GameObject.Instantiate(riggCar.gameObject).GetComponent<RiggCar>();

        // The asserts only look for messages, so each call has to finish without throwing for the
        // test to reach them.
        string freshLog = Log(fresh.SetVehicleController);
        string copyLog = Log(copy.SetVehicleController);

        Assert.Contains("Get Car Components First!", freshLog);
        Assert.Contains("Center of Mass not found: CoM", freshLog);
        Assert.Contains("Mesh Collider not found!", freshLog);
        Assert.Contains("Press Get Car Components before Rigging!", copyLog);
    }
}
