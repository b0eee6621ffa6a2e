// Stand-in for the vehicle physics package: the settings that src/ writes, no physics.
using UnityEngine;

namespace EVP
{
    /// <summary>
    /// One wheel of a vehicle: its mesh, its collider and what it does
    /// </summary>
    public struct Wheel
    {
        public Transform wheelTransform;
        public WheelCollider wheelCollider;
        public bool steer, drive, brake, handbrake;
    }

    /// <summary>
    /// Holds the wheels and driving settings of a vehicle
    /// </summary>
    public class VehicleController : MonoBehaviour
    {
        public enum BrakeMode { Slip, Ratio }
        public enum UpdateRate { OnFixedUpdate }
        public enum PositionMode { Fast }

        public Wheel[] wheels = new Wheel[0];
        public Transform centerOfMass;
        public float tireFriction, antiRoll, maxSteerAngle, aeroDrag, aeroDownforce, aeroAppPointOffset;
        public float maxSpeedForward, maxSpeedReverse, maxDriveForce, maxDriveSlip, driveForceToMaxSlip, forceCurveShape;
        public float maxBrakeForce, brakeForceToMaxSlip, maxBrakeRatio, maxHandbrakeSlip;
        public BrakeMode brakeMode, handbrakeMode;
        public bool tcEnabled, absEnabled, espEnabled;
        public float tcRatio, absRatio, espRatio, sleepVelocity, steeringOverdrive, defaultGroundGrip, defaultGroundDrag;
        public UpdateRate spinUpdateRate;
        public PositionMode wheelPositionMode;

        /// <summary>
        /// Applies the wheel settings to the colliders; the stand-in has no physics to apply them to
        /// </summary>
        public void AdjustWheelColliders()
        {
        }
    }
}
