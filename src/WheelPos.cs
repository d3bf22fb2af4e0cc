/*
 * Names each wheel slot, with a first value meaning no wheel chosen.
 */
using UnityEngine;

public enum WheelPos{
	SELECT_WHEEL_POSITION, 
	FRONT_LEFT, FRONT_RIGHT,
	REAR_LEFT, REAR_RIGHT
}
