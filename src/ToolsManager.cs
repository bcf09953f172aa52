/*
 * Samples a quadratic Bézier curve from startPos to endPos, pulled toward midPos, into a list of
 * points.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToolsManager
{
	public static List<Vector3> GetBezierVecList(Vector3 startPos, Vector3 midPos,Vector3 endPos ,int count = 100,float z = 0)
	{
		List<Vector3> posList = new List<Vector3>();
		for(int i=0; i<=count; ++i)
		{
			// With count 100 this yields 101 points at t = 0, 0.01, …, 1.
			float t= i*1.0f/count;
			Vector3 pos= Vector3.zero;
			pos.x= (1-t)*(1-t)*startPos.x+2*t*(1-t)*midPos.x+t*t*endPos.x;
			pos.y= (1-t)*(1-t)*startPos.y+2*t*(1-t)*midPos.y+t*t*endPos.y;
			
			// z acts only as a switch: any nonzero value interpolates z, while zero leaves every
			// point's z at 0.
			if(z!= 0)
			{
				pos.z= (1-t)*(1-t)*startPos.z+2*t*(1-t)*midPos.z+t*t*endPos.z;
			}
			
			posList.Add(pos);
		}
		
		return posList;
	}
	
	public static void MoveGameObjectInBezier(){
	}
}
