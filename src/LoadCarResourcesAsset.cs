/*
 * Holds, as a Unity ScriptableObject asset, the settings for loading cars: a template object, a
 * name, a count, and two groups of min/max driving bounds, one for cars and one for trucks.
 */
using System;
using UnityEngine;

/// <summary>
/// Asset to hold settings to load resources e.g. cars
/// </summary>
[AdvancedInspector.AdvancedInspectorAttribute(true, false)]
public class LoadCarResourcesAsset : ScriptableObject {

    public GameObject templateCar;
    public string carName = "Car";
    public int numberOfCars = 5;

    /// <summary>
    /// The initializers give a new asset ready instances, so neither group starts null; values
    /// saved in the asset then replace these defaults.
    /// </summary>
    public SpeedValues speedValues = new SpeedValues();
    public TruckValues truckValues = new TruckValues();
}

/// <summary>
/// Serializable lets Unity store these fields inline inside the owning asset; nothing here checks
/// that each min stays at or below its max.
/// </summary>
[Serializable]
public class SpeedValues  {
    public float minSpeed = 25f;
    public float maxSpeed = 45f;
    public float minSpeedReverse = 15f;
    public float maxSpeedReverse = 30f;
    public float minDriveForce = 8000f;
    public float maxDriveForce = 12000f;
    public float minSteerAngle = 25f;
    public float maxSteerAngle = 40f;
    public float minTireFriction = 1f;
    public float maxTireFriction = 1.7f;
    public float minGrip = 1f;
    public float maxGrip = 3f;
}


/// <summary>
/// TruckValues has the same fields as SpeedValues but higher upper bounds, e.g. a max drive force
/// of 50000 against 12000.
/// </summary>
[Serializable]
public class TruckValues {
    public float minSpeed = 25f;
    public float maxSpeed = 80f;
    public float minSpeedReverse = 15f;
    public float maxSpeedReverse = 30f;
    public float minDriveForce = 8000f;
    public float maxDriveForce = 50000f;
    public float minSteerAngle = 25f;
    public float maxSteerAngle = 50f;
    public float minTireFriction = 1f;
    public float maxTireFriction = 1.7f;
    public float minGrip = 1f;
    public float maxGrip = 3f;
}
