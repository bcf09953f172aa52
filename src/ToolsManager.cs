using UnityEngine;
using System.Collections.Generic;

public class ToolsManager
{
	public static List<Vector3> GetBezierVecList(Vector3 startPos, Vector3 midPos,Vector3 endPos ,int count = 100,float z = 0)
	{
		List<Vector3> posList = new List<Vector3>();
		for(int i=0; i<count; ++i)
		{
			Vector3 tmp= Vector3.zero;
			tmp.x= (1-i*0.01f)*(1-i*0.01f)*startPos.x+2*i*0.01f*(1-i*0.01f)*midPos.x+i*0.01f*i*0.01f*endPos.x;
			tmp.y= (1-i*0.01f)*(1-i*0.01f)*startPos.y+2*i*0.01f*(1-i*0.01f)*midPos.y+i*0.01f*i*0.01f*endPos.y;
			
			if(z!= 0)
			{
				tmp.z= (1-i*0.01f)*(1-i*0.01f)*startPos.z+2*i*0.01f*(1-i*0.01f)*midPos.z+i*0.01f*i*0.01f*endPos.z;
			}
			
			posList.Add(tmp);
		}
		
		return posList;
	}
	
	public static void MoveGameObjectInBezier(){
	}
}
