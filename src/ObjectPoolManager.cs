/*
 * Keeps reusable GameObjects in two lists per type string, which comes from each prefab's
 * PoollableObject.getPoolObjectType: free inactive objects and objects handed out. load
 * instantiates count inactive copies into the free list and hands one out. getGameObject moves the
 * first free object to the in-use list, activates it and calls resetObject; freeGameObject
 * deactivates an object and moves it back; clearAll destroys both lists. Nothing creates objects
 * on demand, so a type must be loaded before getGameObject can return anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolManager:MonoBehaviour{
  public const string OBJ_TYPE_TUOWEI = "tuowei_effect";
  private Dictionary<string, ArrayList> freeObjects = new Dictionary<string,ArrayList>();
  private Dictionary<string, ArrayList> usingObjects = new Dictionary<string, ArrayList>();
  /// <summary>
  /// The single shared instance is created with new when the class is first used, and getInstance
  /// always returns it.
  /// </summary>
  private static ObjectPoolManager instance = new ObjectPoolManager();
  public static ObjectPoolManager getInstance() {
	  return instance;
  }
  public UnityEngine.GameObject getGameObject(string type)
{
	if( type.Length <= 0 ) {
	  	UnityEngine.Debug.LogError("Attend to get pooled object by null-type");
		return null;};
	// A type that was never loaded or freed, or whose free list is empty, yields null; nothing is
	// instantiated here.
	if( !freeObjects.ContainsKey(type) ) {return null;}
	ArrayList objs = freeObjects[type];
	if( objs.Count <= 0 ) { return null;};

	// Objects are appended at the end and taken from the front, so the oldest free one is reused
	// first.
	UnityEngine.GameObject resultObj = (UnityEngine.GameObject)objs[0];
	objs.RemoveAt(0);
	resultObj.SetActive(true);
	// resetObject runs after activation, so the component's override sees an active object.
	PoollableObject poollableObj = resultObj.GetComponent<PoollableObject>();
	poollableObj.resetObject();

	//change to user-objects
	ArrayList tmpUsingObjs = null;
	if( !usingObjects.ContainsKey(type) ) {
		tmpUsingObjs = new ArrayList();
		usingObjects.Add(type, tmpUsingObjs);
	}
	else {
		tmpUsingObjs = usingObjects[type];
	}
	tmpUsingObjs.Add(resultObj);

	return resultObj;
}

/// <summary>
/// Gets the GameObject by its prefab. Notice: the prefab must with PoollableObject-typed Component, then means can get object from pool.
/// </summary>
/// <returns>The game object.</returns>
/// <param name="poollablePrefab">Poollable prefab.</param>
public UnityEngine.GameObject getGameObject(UnityEngine.GameObject poollablePrefab)
{
	PoollableObject po = poollablePrefab.GetComponent<PoollableObject>();
	if( po == null ) {
		UnityEngine.Debug.LogError("Attend to get pooled object by null-poollable-typed prefab.");
		return null;}

	string type = po.getPoolObjectType();
	return getGameObject(type);
}

public void freeGameObject(UnityEngine.GameObject poollableObj)
{
	if( poollableObj == null ) { return ; };
	PoollableObject po = poollableObj.GetComponent<PoollableObject>();
	if( po == null ) {
		UnityEngine.Debug.LogError("Attend to free pooled object by null-poollable-typed prefab.");
		return;}

	string type = po.getPoolObjectType();

	if( type.Length <= 0 ) {
		UnityEngine.Debug.LogError("Attend to free pooled object by null-type");
		return;}
	ArrayList objs = null;
	// The free list is created if needed, so an object never obtained from the pool is still
	// accepted; freeing the same object twice adds it to the free list twice.
	if( !freeObjects.ContainsKey(type) ) {
		objs = new ArrayList();
		freeObjects[type] = objs;
	}
	else {
		objs = freeObjects[type];
	}
	objs.Add(poollableObj);
	poollableObj.SetActive(false);

	//update using objects
	if( usingObjects.ContainsKey(type) ) {
		ArrayList tmpObjs = usingObjects[type];
		int index = tmpObjs.IndexOf(poollableObj);
		if( index >= 0 ) {
			tmpObjs.RemoveAt(index);}
	};
}

/// <summary>
/// Load the specified path and count. Notice: the prefab must with PoollableObject-typed Component, then means can get object from pool. 
/// </summary>
/// <returns>The load.</returns>
/// <param name="path">Path.</param>
/// <param name="count">Count.</param>
public UnityEngine.GameObject load(string path, int count)
{
	// Resources.Load returns null for an unknown path, and the method then returns null without
	// logging.
	UnityEngine.GameObject prefab = UnityEngine.Resources.Load(path) as UnityEngine.GameObject;
	if( prefab == null ) {return null;}

	PoollableObject po = prefab.GetComponent<PoollableObject>();
	if( po == null ) {
		UnityEngine.Debug.LogError("Attend to load null-poollable-typed prefab.");
		return null;}
	string type = po.getPoolObjectType();
	if( type.Length <= 0 ) {
		UnityEngine.Debug.LogError("Attend to load null-type pooled object");
		return null;}

	ArrayList objs = null;
	if( !freeObjects.ContainsKey(type) ) {
		objs = new ArrayList();
		freeObjects[type] = objs;
	}
	else {
		objs = freeObjects[type];
	}

	// Example: load(path, 3) on a new type makes 3 inactive copies, and getGameObject then takes
	// one, leaving 2 free and 1 in use. A count of 0 creates nothing but still hands out an
	// existing free object, if there is one.
	for(int index = 0; index < count; ++index)
	{	
		UnityEngine.GameObject obj = UnityEngine.Object.Instantiate(prefab) as UnityEngine.GameObject;
		obj.SetActive(false);
		objs.Add(obj);
	}

	return getGameObject(type);
}

public UnityEngine.GameObject load(UnityEngine.GameObject prefab, int count)
{
	// Same steps as the path overload with the prefab already in hand; both overloads fill the
	// same list when their type strings match.
	if( prefab == null ) {return null;}

	PoollableObject po = prefab.GetComponent<PoollableObject>();
	if( po == null ) {
		UnityEngine.Debug.LogError("Attend to load null-poollable-typed prefab.");
		return null;}
	string type = po.getPoolObjectType();
	if( type.Length <= 0 ) {
		UnityEngine.Debug.LogError("Attend to load null-type pooled object");
		return null;}

	ArrayList objs = null;
	if( !freeObjects.ContainsKey(type) ) {
		objs = new ArrayList();
		freeObjects[type] = objs;
	}
	else {
		objs = freeObjects[type];
	}

	for(int index = 0; index < count; ++index)
	{	
		UnityEngine.GameObject obj = UnityEngine.Object.Instantiate(prefab) as UnityEngine.GameObject;
		obj.SetActive(false);
		objs.Add(obj);
	}

	return getGameObject(type);
}

public void clearAll()
{
	foreach(ArrayList objs in freeObjects.Values)
	{
		foreach(UnityEngine.GameObject obj in objs)
		{
			UnityEngine.GameObject.Destroy(obj);
		}
		objs.Clear();
	}
	freeObjects.Clear();

	// Objects still in use are destroyed too, so references that callers hold point at destroyed
	// objects afterwards.
	foreach(ArrayList objs in usingObjects.Values)
	{
		foreach(UnityEngine.GameObject obj in objs)
		{
			UnityEngine.GameObject.Destroy(obj);
		}
		objs.Clear();
	}
	usingObjects.Clear();
}
}
