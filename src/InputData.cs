/*
 * Holds the start, previous and latest screen positions of one gesture and turns their differences
 * into movement. The world-space methods set the z of the stored positions to the given depth
 * before projecting through Camera.main, so later screen-space results use that z as well. The
 * overloads taking side turn a difference into a signed length along x (0) or y (any other value).
 */
using UnityEngine;

/*GESTURE INPUT DATA */
public class InputData : ScriptableObject
{
    //gesture data variables
    public Vector3 startPos = new Vector3(0, 0, 0);
    public Vector3 prevPos = new Vector3(0, 0, 0);
    public Vector3 endPos = new Vector3(0, 0, 0);

    public Vector3 GetDiffScreenPoint()
    {
        return (endPos - prevPos);
    }
    public Vector3 GetDiffWorldPoint(float zValue)
    {
        endPos.z = zValue;
        prevPos.z = zValue;
        Vector3 diffScreenPoint =  Camera.main.ScreenToWorldPoint(endPos) - Camera.main.ScreenToWorldPoint(prevPos);
        return diffScreenPoint;
    }

    /// <summary>
    /// Returns the full length of the move with the sign of its x or y part; for x, the sign also
    /// flips when the main camera faces away from world forward. A move of (3,4) with side 0 and a
    /// forward camera gives +5.
    /// </summary>
    public float GetDiffWorldPoint(float zValue, int side)
    {
        endPos.z = zValue;
        prevPos.z = zValue;
        Vector3 diffScreenPoint = Camera.main.ScreenToWorldPoint(endPos) - Camera.main.ScreenToWorldPoint(prevPos);
        int sign = (Vector3.Dot(Camera.main.transform.forward, Vector3.forward) > 0) ? 1 : -1;
        float diffWorldPoint = 0.0f;
        if (side == 0) //check X axis
        {
            diffWorldPoint = (diffScreenPoint.x > 0) ? diffScreenPoint.magnitude * sign : -diffScreenPoint.magnitude * sign;
        }
        else
        {
            diffWorldPoint = (diffScreenPoint.y > 0) ? diffScreenPoint.magnitude : -diffScreenPoint.magnitude;
        }
        return diffWorldPoint;
    }
	
	/// <summary>
	/// Works like GetDiffWorldPoint but measures from the gesture start rather than the previous
	/// point.
	/// </summary>
	public Vector3 GetDistanceCoveredWorld(float zValue)
    {
        endPos.z = zValue;
        startPos.z = zValue;
        Vector3 diffScreenPoint =  Camera.main.ScreenToWorldPoint(endPos) - Camera.main.ScreenToWorldPoint(startPos);
        return diffScreenPoint;
    }
	
	public float GetDistanceCoveredWorld(float zValue, int side)
    {
        endPos.z = zValue;
        startPos.z = zValue;
        Vector3 diffScreenPoint = Camera.main.ScreenToWorldPoint(endPos) - Camera.main.ScreenToWorldPoint(startPos);
        int sign = (Vector3.Dot(Camera.main.transform.forward, Vector3.forward) > 0) ? 1 : -1;

        float diffWorldPoint = 0.0f;
        if (side == 0) //check X axis
        {
            diffWorldPoint = (diffScreenPoint.x > 0) ? diffScreenPoint.magnitude * sign : -diffScreenPoint.magnitude * sign;
        }
        else
        {
            diffWorldPoint = (diffScreenPoint.y > 0) ? diffScreenPoint.magnitude : -diffScreenPoint.magnitude;
        }
        return diffWorldPoint;
    }
}
