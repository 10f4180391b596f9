/*
 * Rotates a vector about the X, Y or Z axis by an angle in radians, leaving the component along
 * that axis unchanged.
 */
using UnityEngine;

public static class Vector3Extensions {
	public static Vector3 RotateX(this Vector3 v, float angle) {
		float sin = Mathf.Sin(angle);
		float cos = Mathf.Cos(angle);
		
		float ty = v.y;
		float tz = v.z;
		
		Vector3 vv = v;
		vv.y = cos * ty - sin * tz;
		vv.z = cos * tz + sin * ty;
		return vv;
	}
	
	public static Vector3 RotateY(this Vector3 v, float angle) {
		float sin = Mathf.Sin(angle);
		float cos = Mathf.Cos(angle);
		
		float tx = v.x;
		float tz = v.z;
		
		Vector3 vv = v;
		// The signs match the standard Y-axis rotation matrix. For example, (1,0,0) rotated by
		// pi/2 gives (0,0,-1).
		vv.x = cos * tx + sin * tz;
		vv.z = cos * tz - sin * tx;
		return vv;
	}
	
	public static Vector3 RotateZ(this Vector3 v, float angle) {
		float sin = Mathf.Sin(angle);
		float cos = Mathf.Cos(angle);
		
		float tx = v.x;
		float ty = v.y;
		
		Vector3 vv = v;
		// For example, (1,0,0) rotated by pi/2 becomes (0,1,0).
		vv.x = cos * tx - sin * ty;
		vv.y = cos * ty + sin * tx;
		return vv;
	}
}
