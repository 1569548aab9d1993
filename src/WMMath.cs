/*
 * Static helpers for 2D distance, angle wrapping, mapping a direction to a numbered sector,
 * flooring to a decimal step and finding the direction between two points.
 */
using UnityEngine;

public class WMMath
{
	/// <summary>
	/// Scratch point reused by angleBetweenPoints rather than allocating one per call.
	/// </summary>
	private static WMPoint _angleP1 = new WMPoint(0,0,0);
	
	public static float distBetweenPoints(WMPoint p0, WMPoint p1) {
		// Uses only x and y; z is ignored.
		return Mathf.Abs(Mathf.Sqrt((p0.x-p1.x)*(p0.x-p1.x) + (p0.y-p1.y)*(p0.y-p1.y)));
	}
	
	public static float normalizeAngle(float pDeg) { //normalize to 0 to 359.99
		// Adds 360 until non-negative, then wraps with modulo: -450 becomes -90, then 270, and 725
		// becomes 5.
		while(pDeg < 0) {
			pDeg += 360f;
		}
		pDeg = pDeg % 360f;
		return pDeg;
	}
	
	public static int angleToFaceMapping(float pAngle, int pFaces) {
      
		// Faces are numbered from 1, and face 1 is centered on input angle 270 because 90 is added
		// before wrapping; 360/pFaces is integer division. With 4 faces, offset 90 and half 45:
		// input 0 becomes 90, below 135, so face 2.
		pAngle = normalizeAngle(pAngle + 90f);
		float offset = (360/pFaces);
		float offHalf = offset/2f;
		
		if (pAngle < offHalf || pAngle > 360f-offHalf) {
			return 1;
		}
		
		for(int c=1;c<pFaces;c++) {
			if (pAngle < offHalf + offset*c) {
				return c+1;
			}
		}
		
		return 1;
	}
	
	public static float cleanFloat(float pNumber, float pDecimals) {
		// pDecimals is a scale, not a count: 100 floors to two places, turning 1.239 into 1.23 and
		// -1.231 into -1.24.
		return Mathf.Floor(pNumber * pDecimals) / pDecimals;	
	}
	
	public static float angleBetweenPoints(WMPoint p0, WMPoint p1) {
		// Returns the direction, in degrees from -180 to 180, of the vector from p1 to p0.
		_angleP1.toPoint(p0);
		_angleP1.subtractPoint(p1);
		return _angleP1.angle;
	}
}
